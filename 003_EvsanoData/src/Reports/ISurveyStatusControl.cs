using System.Data.SqlClient;
using Evsano.Data.A4PControl;
using Evsano.Data.Configuration;
using Evsano.Data.Diagnostic;
using Evsano.API.DTO;
using Evsano.API.DTO.Reports.DOV;
using Evsano.API.DTO.Reports;
using Evsano.Data.Questions;
using Evsano.Data.Reports;
using Evsano.API.Enums.DOV;
using Evsano.API.Enums.Reports;
using A40Diagnostics = Evsano.Framework.Diagnostic;
using Evsano.Framework.Diagnostic;
using Evsano.Framework.Utilities;
using Evsano.Data.Extensions;
using Evsano.API.DTO.Surveys;
using Evsano.API.Enums.Survey;
using Evsano.API.Enums.Questions;
using Evsano.API.Helpers.Questions;
using Evsano.API.DTO.Respondents;
using Evsano.API.Enums.Reports.Quotas;
using Evsano.API.Enums.Client;
using VQConditionEvaluator;
using VQQuessionaire;
using System.Data.Entity;
using Evsano.API.Comparers;
using Evsano.API.Enums.ClientTask;
using Newtonsoft.Json.Linq;
using A40Configuration = Evsano.Framework.Configuration;
using Evsano.Data.Queries;
using Evsano.API.Helpers.Surveys;
using IConfiguration = Evsano.Framework.Configuration.IConfiguration;
using Evsano.Data.Query;
using Evsano.Data.Extensions.Reports;
using System.Data.Common;
using Evsano.API.Enums.Survey.SurveyEngine;

namespace Evsano.Data.Reports {
	/// <summary>
	/// Implemented by controls that show survey status. The filter can be replaced from outside, so
	/// its state is shared with whoever sets it.
	/// </summary>
	public interface ISurveyStatusControl {
		ReportFilter Filter { get; set; }
	}
}
