/*
 * Interface with a single read-write ReportFilter property, so any implementing type lets callers
 * both read and replace its filter.
 */
using System.Data.SqlClient;
using Evsano.API.DTO;
using Evsano.Data.Reports;
using A40Diagnostics = Evsano.Framework.Diagnostic;
using Evsano.Framework.Diagnostic;
using Evsano.Framework.Utilities;
using Evsano.API.Enums.Client;
using System.Data.Entity;
using Newtonsoft.Json.Linq;
using A40Configuration = Evsano.Framework.Configuration;
using IConfiguration = Evsano.Framework.Configuration.IConfiguration;
using System.Data.Common;

namespace Evsano.Data.Reports {
	public interface ISurveyStatusControl {
		ReportFilter Filter { get; set; }
	}
}
