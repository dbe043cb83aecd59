using System;
using Evsano.API.Enums;
using Evsano.API.Settings;
using Torrira.SurveyEngine.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web.Rendering;

namespace Torrira.SurveyEngine.Web {

	/// <summary>
	/// Mobile survey page interview.
	/// </summary>
	public abstract class MobileSurveyPageInterview : SurveyPageInterview {
		protected override PageRenderer GetPageRenderer(BLL.QuestionnaireManagement.PageDefinition page, VariableErrorMessageCollection errors, PageAnswers pageAnswers) {
			return new MobilePageRenderer(page, this.Page, errors, pageAnswers);
		}

		/// <summary>
		/// Check if the current runner device can access the survey in mobile
		/// </summary>
		public static Boolean IsMobileSupported {
			get {
				var device = RespondentContext.Current.Session.Device;
				if (device.IsMobile) {
					DeviceTypeSupport mobileTypeSettings = SurveyHttpContext.Current.Project.Settings.SupportedDeviceTypes;
					// A setting that allows both device types admits any mobile device; otherwise
					// the device kind must match its own flag. Desktops always get false.
					if (mobileTypeSettings.HasFlag(DeviceTypeSupport.All) ||
						(device.IsSmartPhone && mobileTypeSettings.HasFlag(DeviceTypeSupport.SmartPhone)) ||
						(device.IsTablet && mobileTypeSettings.HasFlag(DeviceTypeSupport.Tablet))) {
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Check if grid should be rendered for mobile (according to the settings).
		/// </summary>
		public static Boolean IsMobileGridRenderingSupported {
			get {
				var device = RespondentContext.Current.Session.Device;
				GridRenderingOptions options = RespondentContext.Current.Project.Settings.GridRenderingOptions;
				// Mobile grid rendering applies unless the setting asks for normal grids on that
				// device kind.
				return device.IsSmartPhone && !options.HasFlag(GridRenderingOptions.DisableSmartPhone) ||
						device.IsTablet && !options.HasFlag(GridRenderingOptions.DisableTablet);
			}
		}
	}
}
