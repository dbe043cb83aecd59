/*
 * Registers each of the survey engine's script and stylesheet files with ASP.NET bundling as its
 * own one-file bundle, under a virtual path that is the same as the file's path. RegisterBundles
 * takes the application's BundleCollection and adds entries to it. It returns nothing and the
 * class keeps no state, so the bundles exist only once the method has been called on the
 * collection the application serves from. Three bundle kinds are used: ScriptBundle for the
 * engine's own scripts, StyleBundle for its own stylesheets, and plain Bundle for third-party and
 * pre-minified files. Because every bundle holds a single file, no files are merged, and a page
 * gets a file by referencing that file's own path.
 */
using System.Web.Optimization;

namespace Torrira.SurveyEngine
{
	/// <summary>
	/// Has no fields or instance members; its only member is the static RegisterBundles, so the
	/// type needs no instance.
	/// </summary>
	public class BundleConfig
	{
		//// Para obter mais informações sobre Bundling, visite http://go.microsoft.com/fwlink/?LinkId=301862
		public static void RegisterBundles(BundleCollection bundles)
		{
			// Each bundle name and its Include path are the same string, so a reference to the
			// bundle resolves to exactly that one file. Renaming or moving a file means changing
			// both strings on its line. This first group is the copies of control scripts kept in
			// the Mobile folder.
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/Accordion.js").Include("~/Scripts/Controls/Mobile/Accordion.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/AutoComplete.js").Include("~/Scripts/Controls/Mobile/AutoComplete.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/CheckBox.js").Include("~/Scripts/Controls/Mobile/CheckBox.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/DateTime.js").Include("~/Scripts/Controls/Mobile/DateTime.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/DragDropRanking.js").Include("~/Scripts/Controls/Mobile/DragDropRanking.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/DropDown.js").Include("~/Scripts/Controls/Mobile/DropDown.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/FileUpload.js").Include("~/Scripts/Controls/Mobile/FileUpload.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/ImageAreaEvaluator.js").Include("~/Scripts/Controls/Mobile/ImageAreaEvaluator.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/ImageAreaSelector.js").Include("~/Scripts/Controls/Mobile/ImageAreaSelector.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/ImageMap.js").Include("~/Scripts/Controls/Mobile/ImageMap.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/ImageSelector.js").Include("~/Scripts/Controls/Mobile/ImageSelector.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/NumericRanking.js").Include("~/Scripts/Controls/Mobile/NumericRanking.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/RadioButton.js").Include("~/Scripts/Controls/Mobile/RadioButton.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/Slider.js").Include("~/Scripts/Controls/Mobile/Slider.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/StarRating.js").Include("~/Scripts/Controls/Mobile/StarRating.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/Text.js").Include("~/Scripts/Controls/Mobile/Text.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Mobile/TotalGrid.js").Include("~/Scripts/Controls/Mobile/TotalGrid.js"));
			// These desktop control scripts share file names with several mobile ones above, such
			// as CheckBox.js and Slider.js. Their virtual paths differ by the Mobile folder, so
			// each name gives two separate bundles rather than one.
			bundles.Add(new ScriptBundle("~/Scripts/Controls/AutoComplete.js").Include("~/Scripts/Controls/AutoComplete.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/BaseGrid.js").Include("~/Scripts/Controls/BaseGrid.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/CardSort.js").Include("~/Scripts/Controls/CardSort.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/CheckBox.js").Include("~/Scripts/Controls/CheckBox.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/ChoiceGrid.js").Include("~/Scripts/Controls/ChoiceGrid.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/DateTime.js").Include("~/Scripts/Controls/DateTime.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/DisableIf.js").Include("~/Scripts/Controls/DisableIf.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/DragDropRanking.js").Include("~/Scripts/Controls/DragDropRanking.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/DropDown.js").Include("~/Scripts/Controls/DropDown.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/FileUpload.js").Include("~/Scripts/Controls/FileUpload.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/ImageAreaEvaluator.js").Include("~/Scripts/Controls/ImageAreaEvaluator.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/ImageAreaSelector.js").Include("~/Scripts/Controls/ImageAreaSelector.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/ImageSelector.js").Include("~/Scripts/Controls/ImageSelector.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/LookupTable.js").Include("~/Scripts/Controls/LookupTable.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/NumericRanking.js").Include("~/Scripts/Controls/NumericRanking.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/RadioButton.js").Include("~/Scripts/Controls/RadioButton.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Slider.js").Include("~/Scripts/Controls/Slider.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/StarRating.js").Include("~/Scripts/Controls/StarRating.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Text.js").Include("~/Scripts/Controls/Text.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/Timer.js").Include("~/Scripts/Controls/Timer.js"));
			bundles.Add(new ScriptBundle("~/Scripts/Controls/TotalGrid.js").Include("~/Scripts/Controls/TotalGrid.js"));
			// Engine-wide helper scripts that are not tied to one control. As ScriptBundle
			// entries, their output is minified whenever bundling optimizations are on.
			bundles.Add(new ScriptBundle("~/Scripts/a4.datatables.js").Include("~/Scripts/a4.datatables.js"));
			bundles.Add(new ScriptBundle("~/Scripts/a4.date.helper.js").Include("~/Scripts/a4.date.helper.js"));
			bundles.Add(new ScriptBundle("~/Scripts/a4.se.util.js").Include("~/Scripts/a4.se.util.js"));
			bundles.Add(new ScriptBundle("~/Scripts/autoadvance.js").Include("~/Scripts/autoadvance.js"));
			bundles.Add(new ScriptBundle("~/Scripts/custom-mobile.js").Include("~/Scripts/custom-mobile.js"));
			bundles.Add(new ScriptBundle("~/Scripts/custom-standard.js").Include("~/Scripts/custom-standard.js"));
			bundles.Add(new ScriptBundle("~/Scripts/debug.js").Include("~/Scripts/debug.js"));
			bundles.Add(new ScriptBundle("~/Scripts/default.js").Include("~/Scripts/default.js"));
			bundles.Add(new ScriptBundle("~/Scripts/expressionEvaluator.js").Include("~/Scripts/expressionEvaluator.js"));
			bundles.Add(new ScriptBundle("~/Scripts/login.js").Include("~/Scripts/login.js"));
			bundles.Add(new ScriptBundle("~/Scripts/respondentGeoLoc.js").Include("~/Scripts/respondentGeoLoc.js"));
			// From here on the scripts use plain Bundle, which has no transform, so these files
			// are served as written even when optimizations are on. A pre-minified file such as
			// jquery-ui.min.js is therefore not minified a second time. Adding a third-party
			// script later takes this form to keep that behaviour.
			bundles.Add(new Bundle("~/Scripts/autoNumeric.js").Include("~/Scripts/autoNumeric.js"));
			bundles.Add(new Bundle("~/Scripts/imagesloaded.pkgd.js").Include("~/Scripts/imagesloaded.pkgd.js"));
			// The jQuery version number is part of both the bundle path and the file path. An
			// upgrade needs both strings changed here, and any page that references the old path
			// must be changed too.
			bundles.Add(new Bundle("~/Scripts/jquery-1.11.1.min.js").Include("~/Scripts/jquery-1.11.1.min.js"));
			bundles.Add(new Bundle("~/Scripts/jquery-ui-timepicker-addon.min.js").Include("~/Scripts/jquery-ui-timepicker-addon.min.js"));
			bundles.Add(new Bundle("~/Scripts/jquery-ui.min.js").Include("~/Scripts/jquery-ui.min.js"));
			bundles.Add(new Bundle("~/Scripts/jquery.dataTables.js").Include("~/Scripts/jquery.dataTables.js"));
			// The jQuery Mobile script is registered separately from its right-to-left variant at
			// 84. A page gets whichever of the two it references.
			bundles.Add(new Bundle("~/Scripts/jquery.mobile-1.4.0.js").Include("~/Scripts/jquery.mobile-1.4.0.js"));
			bundles.Add(new Bundle("~/Scripts/jquery.ui.datepicker-i18n.js").Include("~/Scripts/jquery.ui.datepicker-i18n.js"));
			bundles.Add(new Bundle("~/Scripts/jquery.ui.slider-rtl.min.js").Include("~/Scripts/jquery.ui.slider-rtl.min.js"));
			bundles.Add(new Bundle("~/Scripts/jquery.ui.timepicker-i18n.js").Include("~/Scripts/jquery.ui.timepicker-i18n.js"));
			bundles.Add(new Bundle("~/Scripts/jquery.ui.touch-punch.min.js").Include("~/Scripts/jquery.ui.touch-punch.min.js"));
			bundles.Add(new Bundle("~/Scripts/json2.js").Include("~/Scripts/json2.js"));
			bundles.Add(new Bundle("~/Scripts/mobiscroll.javascript.min.js").Include("~/Scripts/mobiscroll.javascript.min.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone-utils.js").Include("~/Scripts/moment-timezone-utils.js"));
			// Each moment and moment-timezone file is registered in both its full and .min form,
			// and each form is a separate bundle. No bundle picks between them; a page gets the
			// one whose path it references.
			bundles.Add(new Bundle("~/Scripts/moment-timezone-with-data-2012-2022.js").Include("~/Scripts/moment-timezone-with-data-2012-2022.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone-with-data-2012-2022.min.js").Include("~/Scripts/moment-timezone-with-data-2012-2022.min.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone-with-data.js").Include("~/Scripts/moment-timezone-with-data.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone-with-data.min.js").Include("~/Scripts/moment-timezone-with-data.min.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone.js").Include("~/Scripts/moment-timezone.js"));
			bundles.Add(new Bundle("~/Scripts/moment-timezone.min.js").Include("~/Scripts/moment-timezone.min.js"));
			bundles.Add(new Bundle("~/Scripts/moment-with-locales.js").Include("~/Scripts/moment-with-locales.js"));
			bundles.Add(new Bundle("~/Scripts/moment-with-locales.min.js").Include("~/Scripts/moment-with-locales.min.js"));
			bundles.Add(new Bundle("~/Scripts/moment.js").Include("~/Scripts/moment.js"));
			bundles.Add(new Bundle("~/Scripts/moment.min.js").Include("~/Scripts/moment.min.js"));
			// Right-to-left companion to the jQuery Mobile script at 66, kept in its own bundle
			// with the same path-equals-file rule.
			bundles.Add(new Bundle("~/Scripts/rtl.jquery.mobile-1.4.0.js").Include("~/Scripts/rtl.jquery.mobile-1.4.0.js"));
			bundles.Add(new Bundle("~/Scripts/underscore-min.js").Include("~/Scripts/underscore-min.js"));
			// The engine's own stylesheets go into StyleBundle, which minifies CSS when
			// optimizations are on. Each file is still a separate bundle, so the order in which
			// pages include them is not fixed here.
			bundles.Add(new StyleBundle("~/Styles/controls.css").Include("~/Styles/controls.css"));
			bundles.Add(new StyleBundle("~/Styles/debug.css").Include("~/Styles/debug.css"));
			bundles.Add(new StyleBundle("~/Styles/mobile.css").Include("~/Styles/mobile.css"));
			bundles.Add(new StyleBundle("~/Styles/page.css").Include("~/Styles/page.css"));
			bundles.Add(new StyleBundle("~/Styles/responses.css").Include("~/Styles/responses.css"));
			bundles.Add(new StyleBundle("~/Styles/survey.css").Include("~/Styles/survey.css"));
			bundles.Add(new StyleBundle("~/Styles/accordion.css").Include("~/Styles/accordion.css"));
			// The custom jQuery UI stylesheet is the engine's own file, so it gets StyleBundle and
			// is minified along with the stylesheets above.
			bundles.Add(new StyleBundle("~/Styles/jquery.ui.custom.css").Include("~/Styles/jquery.ui.custom.css"));
			// The rest of the stylesheets use plain Bundle and are served without CSS
			// minification, like the vendor scripts from 60 on. Several are already .min files.
			bundles.Add(new Bundle("~/Styles/font-awesome.min.css").Include("~/Styles/font-awesome.min.css"));
			bundles.Add(new Bundle("~/Styles/jquery.mobile-1.4.0.css").Include("~/Styles/jquery.mobile-1.4.0.css"));
			bundles.Add(new Bundle("~/Styles/jquery.mobile.slider-rtl.css").Include("~/Styles/jquery.mobile.slider-rtl.css"));
			bundles.Add(new Bundle("~/Styles/mobiscroll.javascript.min.css").Include("~/Styles/mobiscroll.javascript.min.css"));
			// Right-to-left stylesheet for jQuery Mobile, paired with the stylesheet at 95 as the
			// script at 84 is paired with the one at 66. This is the last entry added to the
			// collection.
			bundles.Add(new Bundle("~/Styles/rtl.jquery.mobile-1.4.0.css").Include("~/Styles/rtl.jquery.mobile-1.4.0.css"));

	  }
	}
}
