/*
 * Exposes three endpoints over the client panelist associations held by
 * DataContext.Current.DeviceUser. Get reads every association for one email and copies each into a
 * PanelistAssociation inside a UserPanelsResult. Post and Delete convert the request body into an
 * email list and insert or delete it, logging any failure and answering 500 instead of throwing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition;
using Evsano.API.WebAPI.Definition.System;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Evsano.Data.DTO;
using Evsano.WebAPI.Converters.Panel;
using Evsano.WebAPI.Filters;
using Torrira.Diagnostic;


namespace Evsano.WebAPI.Controllers.V2.Internal {
	/// <summary>
	/// IgnoreApi keeps these actions out of the generated API descriptions.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class SystemPanelistController : BaseApiController {
		[MasterEndPoint]
		public UserPanelsResult Get(string email) {
			var panels = DataContext.Current.DeviceUser.GetAllClientPanelistsForEmail(email);

			// The Select is deferred, so each association is mapped only when associations is
			// enumerated, typically during serialization.
			var result = new UserPanelsResult() {
				associations = panels.Select(p => new API.WebAPI.Definition.Panel.Panelist.PanelistAssociation {
					PanelId = p.PanelId,
					APIKey = p.APIKey,
					ClientId = p.ClientId,
					Email = p.Email,
					PanelistId = p.PanelistId,
					Platform = p.Platform
				})
			};

			return result;
		}

		[MasterEndPoint]
		public HttpResponseMessage Post([FromBodyAttribute] PanelistChangesDefinition changes) {
			try {
				// The conversion sits inside the try, so an exception from the converter, and not
				// only from the insert, is logged and turned into a 500.
				DataContext.Current.DeviceUser.InsertEmailList(PanelistChangesDefinitionConverter.Convert(changes));
				return new HttpResponseMessage(HttpStatusCode.OK);
			} catch(Exception ex) {
				Logger.Error(ex);
				return new HttpResponseMessage(HttpStatusCode.InternalServerError);
			}
		}

		[MasterEndPoint]
		public HttpResponseMessage Delete([FromBodyAttribute] PanelistChangesDefinition changes) {
			try {
				// Same pattern as Post: converter or delete failures become a logged 500.
				DataContext.Current.DeviceUser.DeleteEmailList(PanelistChangesDefinitionConverter.Convert(changes));
				return new HttpResponseMessage(HttpStatusCode.OK);
			} catch(Exception ex) {
				Logger.Error(ex);
				return new HttpResponseMessage(HttpStatusCode.InternalServerError);
			}
		}
	}
}
