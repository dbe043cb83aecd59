/*
 * Registers the site's named script and style bundles with System.Web.Optimization. Each entry
 * maps a virtual bundle path, which views pass to the render helpers, to an ordered set of files
 * under ~/Scripts or ~/Content. RegisterBundles is one static method that only adds to the
 * collection it is given; it keeps no state and reads nothing back. It has to run before any view
 * renders a bundle, because only paths added here can be resolved. Many files belong to several
 * bundles, so editing one shared file changes every page that loads any of those bundles.
 */
namespace A4Survey {
	using System.Web.Optimization;

	/// <summary>
	/// Static holder for the registration routine; it has no instance state and no fields, so it is
	/// never instantiated for its behaviour.
	/// </summary>
	public class BundleConfig {
		// For more information on Bundling, visit https://go.microsoft.com/fwlink/?LinkId=301862
		public static void RegisterBundles(BundleCollection bundles) {
			// Serves one file from the Next dist folder. Bundling a single file still gives it
			// minification and a hashed URL when optimizations are on.
			bundles.Add(
				new ScriptBundle("~/bundles/next/js/login")
				.Include("~/Content/Next/dist/login.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/next/js/mfa")
				.Include("~/Content/Next/dist/mfa.js")
			);
			// The same font-awesome.css is also part of the main ~/Content/Style/css bundle
			// further down. A page that renders both bundles downloads and applies the stylesheet
			// twice.
			bundles.Add(
				new StyleBundle("~/Content/Style/font-awesome")
				.Include("~/Content/Style/font-awesome.css")
			);
			// The bundle path sits under ~/Content/Style/next while the file lives under
			// ~/Content/Next/style. In optimized mode the browser resolves relative url()
			// references against the bundle URL, so relative paths inside style.css resolve from
			// ~/Content/Style/next/ rather than from the file's own folder.
			bundles.Add(
				new StyleBundle("~/Content/Style/next/css")
				.Include("~/Content/Next/style/style.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/next/login")
				.Include("~/Content/Next/style/login.css")
			);
			// The listed order is the load order. jQuery core comes first, then the migrate layer,
			// then jQuery UI, and then the add-ons and i18n files, which extend the objects
			// created before them. Moving a plugin above jquery-3.6.2.js or jquery-ui.js would
			// make it run before the object it extends exists.
			bundles.Add(
				new ScriptBundle("~/bundles/jquery")
				.Include(
					"~/Scripts/Plugins/JQuery/jquery-3.6.2.js",
					"~/Scripts/Plugins/JQuery/jquery-migrate-3.4.0.js",
					"~/Scripts/Plugins/JQuery/jquery-ui.js",
					"~/Scripts/Plugins/JQuery/jquery-ui-timepicker-addon.js",
					"~/Scripts/Plugins/JQuery/jquery.ui.datepicker-i18n.js",
					"~/Scripts/Plugins/JQuery/jquery.ui.timepicker-i18n.js",
					"~/Scripts/Plugins/JQuery/jquery-ui.multidatespicker.js",
					"~/Scripts/Plugins/JQuery/jquery.mousewheel.js",
					"~/Scripts/Plugins/JQuery/jquery.mCustomScrollbar.js",
					"~/Scripts/Plugins/JQuery/jquery.blockUI.js",
					"~/Scripts/Plugins/JQuery/jquery.noty.packaged.js",
					"~/Scripts/Plugins/JQuery/noty_theme_a4s.js"
				)
			);
			// A wildcard include matches files in that one folder only and does not search
			// subfolders. That is why the FancyBox and Selectize files, which sit in subfolders of
			// Plugins, are added explicitly after the top-level *.js match. Every top-level file
			// in Scripts/Plugins, including underscore.js, ends up here.
			bundles.Add(
				new ScriptBundle("~/bundles/plugins")
				.Include("~/Scripts/Plugins/*.js")
				.Include("~/Scripts/Plugins/FancyBox/jquery.fancybox.js")
				.Include("~/Scripts/Plugins/Selectize/selectize.js")
			);

            // The three Include calls keep their groups in order: core DataTables files first,
            // then extensions, then pagination plug-ins. None of the wildcards reaches deeper
            // folders.
            bundles.Add(
                new ScriptBundle("~/bundles/plugins/datatables")
                .Include("~/Scripts/Plugins/DataTables/*.js")
                .Include("~/Scripts/Plugins/DataTables/extensions/*.js")
                .Include("~/Scripts/Plugins/DataTables/plug-ins/pagination/*.js")
            );

            bundles.Add(
                new ScriptBundle("~/bundles/plugins/unveil")
                .Include("~/Scripts/Plugins/Unveil/*.js")
            );
			// Picks up every top-level script in the Highcharts folder; a file added to that
			// folder joins the bundle without any change here.
			bundles.Add(
				new ScriptBundle("~/bundles/plugins/highcharts")
				.Include("~/Scripts/Plugins/Highcharts/*.js")
			);

            // Core editor scripts come first, then the plugins folder, then the languages folder.
            // Each group is a separate non-recursive wildcard, so a new subfolder under Froala
            // would need its own Include.
            bundles.Add(
                new ScriptBundle("~/bundles/plugins/froala")
                .Include("~/Scripts/Plugins/Froala/*.js")
                .Include("~/Scripts/Plugins/Froala/plugins/*.js")
                .Include("~/Scripts/Plugins/Froala/languages/*.js")
            );

            // Collects every top-level script under Scripts/Components, among them
            // a4.modaldialog.js, which the error bundle near the end also carries.
            bundles.Add(
				new ScriptBundle("~/bundles/shared/scripts")
				.Include("~/Scripts/Components/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/login")
				.Include("~/Scripts/Home/login.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/notification")
				.Include("~/Scripts/Notification/notification.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/notificationSettings")
				.Include("~/Scripts/Notification/notificationSettings.js")
			);
			// respondentFilter.js is bundled alone here and is also appended to
			// ~/bundles/survey/distribute. A page rendering both bundles runs the file twice.
			bundles.Add(
				new ScriptBundle("~/bundles/home/respondentFilter")
				.Include("~/Scripts/Home/respondentFilter.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/home/mediaSelector")
				.Include("~/Scripts/Home/mediaSelector.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/home/mediaUpload")
				.Include("~/Scripts/Home/mediaUpload.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/home/variableSelector")
				.Include("~/Scripts/Home/variableSelector.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/home/taskHistory")
				.Include("~/Scripts/Home/taskHistory.js")
			);
			// This path starts with a capital Home, unlike the other ~/bundles/home entries, so
			// views must refer to it with exactly this spelling.
			bundles.Add(
				new ScriptBundle("~/bundles/Home/publishInMarketSight")
				.Include("~/Scripts/Home/publishInMarketSight.js")
			);
			// editorCommon.js is listed first so the editor scripts after it load once it has run.
			// The same file is also added to the survey settings, translate questions, panelist
			// points and project importation bundles.
			bundles.Add(
				new ScriptBundle("~/bundles/questionnaireEditor")
				.Include("~/Scripts/Survey/editorCommon.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/gridEditor.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/questionnaireEditor.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/questionnaireEditorControls.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/dateTimeAnswer.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/questionnaireStructure.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/blockController.js")
				.Include("~/Scripts/Survey/QuestionnaireEditor/questionController.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/choiceListTable")
				.Include("~/Scripts/Survey/choiceListTableEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/logicActionsEditor")
				.Include("~/Scripts/Survey/advanceQuestionLogicEdition.js")
			);
			// Two scripts from Scripts/Survey are served together as one bundle; their listed
			// order is their load order.
			bundles.Add(
				new ScriptBundle("~/bundles/actionEditor")
				.Include("~/Scripts/Survey/actionLogicEdition.js")
				.Include("~/Scripts/Survey/executeSQLActionResultEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/selectionActionEditor")
				.Include("~/Scripts/Survey/selectionAction.js")
			);
			// libraryBrowser.js comes from the Survey folder and is loaded before themeEditor.js
			// from Home. This path differs from ~/bundles/theme-editor near the end only by the
			// hyphen and letter case, and the two serve different files.
			bundles.Add(
				new ScriptBundle("~/bundles/themeEditor")
				.Include("~/Scripts/Survey/libraryBrowser.js")
				.Include("~/Scripts/Home/themeEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/surveys")
				.Include("~/Scripts/Settings/Surveys/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/licenses")
				.Include("~/Scripts/Settings/licenses.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/diagnostics")
				.Include("~/Scripts/Settings/Diagnostics/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/distributions")
				.Include("~/Scripts/Settings/Distributions/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/reporting")
				.Include("~/Scripts/Settings/Reporting/*.js")
			);
			// The bundle path is lower case and shorter than the folder name it reads from, so the
			// path views use cannot be derived from the folder name.
			bundles.Add(
				new ScriptBundle("~/bundles/settings/integrations/sfcustomintegration")
				.Include("~/Scripts/Settings/Integrations/SF_CustomIntegration/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/settings/multimode")
				.Include("~/Scripts/Settings/MultiMode/*.js")
			);
			// Lists three MultiMode files explicitly in a fixed order for pages that need only the
			// workflow editors and not the rest of the folder.
			bundles.Add(
				new ScriptBundle("~/bundles/settings/multimode/AgentAssignment")
				.Include("~/Scripts/Settings/MultiMode/workflows.js")
				.Include("~/Scripts/Settings/MultiMode/editWorkflow.js")
				.Include("~/Scripts/Settings/MultiMode/editWorkflowItem.js")
			);
			// This wildcard also matches userSelector.js, permissions.js and
			// authenticationSettings.js, which are registered again as their own single-file
			// bundles below.
			bundles.Add(
				new ScriptBundle("~/bundles/settings/users")
				.Include("~/Scripts/Settings/Users/*.js")
			);
			bundles.Add(new ScriptBundle("~/bundles/settings/system")
				.Include("~/Scripts/Settings/System/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/messaging/offline")
				.Include("~/Scripts/Messaging/Offline/*.js")
			);
			// The path ends with a slash, and views must render it with that trailing slash
			// included.
			bundles.Add(
				new ScriptBundle("~/bundles/messaging/")
				.Include("~/Scripts/Messaging/*.js")
			);
			// The path ends with a slash, and the source folder is written with a lower-case
			// project segment, unlike most Project paths in this method.
			bundles.Add(
				new ScriptBundle("~/bundles/tasks/")
				.Include("~/Scripts/project/tasks/*.js")
			);
			// These three single-file bundles serve files that ~/bundles/settings/users already
			// includes through its wildcard. A page should render one form or the other, not both.
			bundles.Add(
				new ScriptBundle("~/bundles/userSelector")
				.Include("~/Scripts/Settings/Users/userSelector.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/permissions")
				.Include("~/Scripts/Settings/Users/permissions.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/authenticationSettings")
				.Include("~/Scripts/Settings/Users/authenticationSettings.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelMenu")
				.Include("~/Scripts/Panel/panelMenu.js")
			);
			// PanelCommon.js is added last in this bundle but second in others; the shared file
			// runs at whatever position each bundle gives it. It appears in most of the panel
			// bundles below.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/home")
				.Include("~/Scripts/Panel/Panels.js")
				.Include("~/Scripts/Panel/Panel.js")
				.Include("~/Scripts/Panel/PanelAttributes.js")
				.Include("~/Scripts/Panel/EditPanelAttribute.js")
				.Include("~/Scripts/Panel/PanelGroups.js")
				.Include("~/Scripts/Panel/PanelTemplates.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			// Shares PanelAttributes.js, PanelCommon.js and PanelGroups.js with
			// ~/bundles/panel/home. A page rendering both bundles loads those files twice.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelists")
				.Include("~/Scripts/Panel/Panelists.js")
				.Include("~/Scripts/Panel/PanelistFilter.js")
				.Include("~/Scripts/Panel/PanelAttributes.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
				.Include("~/Scripts/Panel/PanelGroups.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistExport")
				.Include("~/Scripts/Panel/PanelistExportations.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistEditExport")
				.Include("~/Scripts/Panel/EditPanelistExport.js")
				.Include("~/Scripts/Panel/PanelAttributeEditor.js")
			);
			// PanelistFilter.js and PanelCommon.js are listed before SampleEditor.js, so both have
			// run by the time the editor script executes.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/SampleEditor")
				.Include("~/Scripts/Panel/PanelistFilter.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
				.Include("~/Scripts/Panel/SampleEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/LinkToSurvey")
				.Include("~/Scripts/Panel/LinkToSurvey.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/samples")
				.Include("~/Scripts/Panel/PanelSample.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			// Holds every file of ~/bundles/panel/panelists plus PanelistExpandedFilter.js and
			// PanelistFilter.js, so a page needs only this bundle rather than both.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/ExpandedPanelistFilter")
				.Include("~/Scripts/Panel/Panelists.js")
				.Include("~/Scripts/Panel/PanelistExpandedFilter.js")
				.Include("~/Scripts/Panel/PanelistFilter.js")
				.Include("~/Scripts/Panel/PanelAttributes.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
				.Include("~/Scripts/Panel/PanelGroups.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/import")
				.Include("~/Scripts/Panel/PanelImport.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/import/addGroup")
				.Include("~/Scripts/Panel/AddGroup.js")
			);
			// This bundle contains PanelCommon.js and nothing else.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/import/importationReport")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/import/validateImport")
				.Include("~/Scripts/Panel/PanelValidateImport.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/import/duplicatePanelistDetails")
				.Include("~/Scripts/Panel/DuplicatePanelistDetails.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/export")
				.Include("~/Scripts/Panel/ExportPanelists.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistEditor")
				.Include("~/Scripts/Panel/PanelistEditor.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistHistory")
				.Include("~/Scripts/Panel/PanelistHistory.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			// Mixes panel and survey folders: PanelistPoints.js, PanelCommon.js, the survey
			// editorCommon.js, and then PanelPointCommon.js, in that load order.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistPoints")
				.Include("~/Scripts/Panel/PanelistPoints.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
				.Include("~/Scripts/Survey/editorCommon.js")
				.Include("~/Scripts/Panel/PanelPointCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelistSurveys")
				.Include("~/Scripts/Panel/PanelistSurveys.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
			);
			// PanelPointCommon.js is shared with the panelist points bundle and is loaded last
			// here as well.
			bundles.Add(
				new ScriptBundle("~/bundles/panel/panelPoints")
				.Include("~/Scripts/Panel/PanelPoints.js")
				.Include("~/Scripts/Panel/PanelCommon.js")
				.Include("~/Scripts/Panel/PanelPointCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/panel/attributeSelector")
				.Include("~/Scripts/Panel/PanelAttributeSelector.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/variableSelector")
				.Include("~/Scripts/Survey/variableSelector.js")
			);

			bundles.Add(
				new ScriptBundle("~/bundles/survey/surveyMenu")
				.Include("~/Scripts/Survey/surveyMenu.js")
			);

			// Four survey-list scripts are loaded together in the listed order, so a page that
			// renders this bundle gets creation, properties and recycle-bin scripts whether or not
			// it uses them.
			bundles.Add(
				new ScriptBundle("~/bundles/survey/mysurveys")
				.Include("~/Scripts/Survey/mysurveys.js")
				.Include("~/Scripts/Survey/createsurvey.js")
				.Include("~/Scripts/Survey/surveyProperties.js")
				.Include("~/Scripts/Survey/surveyRecycleBin.js")
			);

			// scheduleEditor.js sits in the Analyze folder, so ~/bundles/survey/analyze,
			// registered next, also includes it through its wildcard.
			bundles.Add(
				new ScriptBundle("~/bundles/schedule")
				.Include("~/Scripts/Survey/Analyze/scheduleEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/analyze")
				.Include("~/Scripts/Survey/Analyze/*.js")
			);
			// The Common subfolder is not covered by this wildcard; its scripts come from the
			// separate advancedAnalyticsCommon bundle registered below.
			bundles.Add(
				new ScriptBundle("~/bundles/survey/advancedAnalytics")
				.Include("~/Scripts/Survey/AdvancedAnalytics/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/shared/dashboardFilters")
				.Include("~/Scripts/Survey/Shared/DashboardFilters/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/advancedAnalytics/advancedAnalyticsCommon")
				.Include("~/Scripts/Survey/AdvancedAnalytics/Common/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/npsAnalytics")
				.Include("~/Scripts/Survey/NpsAnalytics/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/textHighlighter")
				.Include("~/Scripts/Survey/TextHighlighter/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/imageHeatMap")
				.Include("~/Scripts/Survey/ImageHeatMap/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/responses")
				.Include("~/Scripts/Survey/Responses/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/settings")
				.Include("~/Scripts/Survey/Settings/*.js")
				.Include("~/Scripts/Survey/editorCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/importExport")
				.Include("~/Scripts/Survey/ImportExport/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/distribute")
				.Include("~/Scripts/Survey/Distribute/*.js")
				.Include("~/Scripts/Home/respondentFilter.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/distribute/distributionHistory")
				.Include("~/Scripts/Survey/Distribute/distributionHistory.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/distribute/importSample")
				.Include("~/Scripts/Survey/Distribute/ImportSample/ImportSample.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/distribute/importSampleHistory")
				.Include("~/Scripts/Survey/Distribute/ImportSample/ImportSampleHistory.js")
			);
			// editorCommon.js is loaded before Questions.js. The other translate bundles that
			// follow each hold one file and do not include it.
			bundles.Add(
				new ScriptBundle("~/bundles/survey/translate/questions")
				.Include("~/Scripts/Survey/editorCommon.js")
				.Include("~/Scripts/Survey/translate/Questions.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/translate/messages")
				.Include("~/Scripts/Survey/translate/Messages.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/translate/lookAndFeel")
				.Include("~/Scripts/Survey/translate/LookAndFeel.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/translate/findAndReplace")
				.Include("~/Scripts/Survey/translate/FindAndReplace.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/simulation")
				.Include("~/Scripts/Survey/Simulation/simulation.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/quotas")
				.Include("~/Scripts/Survey/quotas/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/survey/offline")
				.Include("~/Scripts/Survey/offline/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/categoriesEditor")
				.Include("~/Scripts/Library/categoriesEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/itemsCategoryEditor")
				.Include("~/Scripts/Library/ItemsCategoryEditor.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/propertiesEditor")
				.Include("~/Scripts/Library/propertiesEditor.js")
			);
			// Each library wildcard here covers a single folder. The Editor and Import subfolders
			// of EmailTemplates and Templates get their own bundles because the parent wildcards
			// do not descend into them.
			bundles.Add(
				new ScriptBundle("~/bundles/library/multimediaGallery")
				.Include("~/Scripts/Library/MultimediaGallery/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/emailTemplates")
				.Include("~/Scripts/Library/EmailTemplates/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/emailTemplates/editor")
				.Include("~/Scripts/Library/EmailTemplates/Editor/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/questionLibrary")
				.Include("~/Scripts/Library/QuestionLibrary/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/surveyTemplates")
				.Include("~/Scripts/Library/SurveyTemplates/*.js")
			);
			// The source path writes the library segment in lower case, while the editor and
			// import bundles below use Library.
			bundles.Add(
				new ScriptBundle("~/bundles/library/templates")
				.Include("~/Scripts/library/Templates/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/templates/editor")
				.Include("~/Scripts/Library/Templates/Editor/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/library/templates/import")
				.Include("~/Scripts/Library/Templates/Import/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/reporting/survey")
				.Include("~/Scripts/Reporting/Survey/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/reporting/project")
				.Include("~/Scripts/Reporting/Project/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/projectMenu")
				.Include("~/Scripts/Project/projectMenu.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/projects")
				.Include("~/Scripts/Project/projects.js")
				.Include("~/Scripts/Project/editproject.js")
				.Include("~/Scripts/Project/copyproject.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/select")
				.Include("~/Scripts/Project/selectproject.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/settings")
				.Include("~/Scripts/Project/settings/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/modules")
				.Include("~/Scripts/Project/modules.js")
				.Include("~/Scripts/Project/editmodule.js")
			);
			// Three integration-related module scripts are listed explicitly from Project/modules,
			// so other files in that folder, such as schemes.js, stay out of this bundle.
			bundles.Add(
				new ScriptBundle("~/bundles/project/modules/a4s")
				.Include("~/Scripts/Project/modules/integrationTaskHistory.js")
				.Include("~/Scripts/Project/modules/synchronizationHistory.js")
				.Include("~/Scripts/Project/modules/synchronizeQuestionnaireAdvanced.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/modules/schemes")
				.Include("~/Scripts/Project/modules/schemes.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/statistics")
				.Include("~/Scripts/Project/statistics/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/monitoring")
				.Include("~/Scripts/Project/statistics/monitoring/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/agentAssignment")
				.Include("~/Scripts/Project/agentAssignment.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/recordedSessions")
				.Include("~/Scripts/Project/statistics/monitoring/recordedsessions.js")
			);
			// Project data scripts come first, then the shared caseFilter scripts, which also
			// appear in the extraction case filter and callback assignment bundles.
			bundles.Add(
				new ScriptBundle("~/bundles/project/data")
				.Include("~/Scripts/Project/data/*.js")
				.Include("~/Scripts/Project/caseFilter/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/quotas")
				.Include("~/Scripts/Project/quotas/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/diagnostics")
				.Include("~/Scripts/Project/diagnostics/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/simulation")
				.Include("~/Scripts/project/Simulation/*.js")
			);
			// The importation wildcard is followed by the survey editorCommon.js, so that shared
			// file is loaded after the importation scripts.
			bundles.Add(
				new ScriptBundle("~/bundles/project/importation")
				.Include("~/Scripts/project/importation/*.js")
				.Include("~/Scripts/Survey/editorCommon.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/extraction")
				.Include("~/Scripts/project/extraction/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/extractionCaseFilter")
				.Include("~/Scripts/Project/extraction/extractionCaseFilter.js")
				.Include("~/Scripts/Project/caseFilter/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionsSelector")
				.Include("~/Scripts/project/questionsSelector.js")
			);
			// The roles and schedules subfolders are not covered by ~/bundles/project/quotas,
			// whose wildcard stops at the quotas folder itself.
			bundles.Add(
				new ScriptBundle("~/bundles/project/quotas/roles")
				.Include("~/Scripts/Project/quotas/roles/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/quotas/schedules")
				.Include("~/Scripts/Project/quotas/schedules/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/filesManager")
				.Include("~/Scripts/Project/fileManager/filesManager.js")
			);
			// questionnaires.js and changes.js are loaded together. Every other questionnaires
			// script gets its own single-file bundle below, so pages load only the piece they
			// render.
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires")
				.Include("~/Scripts/Project/questionnaires/questionnaires.js")
				.Include("~/Scripts/Project/questionnaires/changes.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/includeFiles")
				.Include("~/Scripts/Project/questionnaires/includeFiles.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/associatedProjects")
				.Include("~/Scripts/Project/questionnaires/associatedProjects.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/messages")
				.Include("~/Scripts/Project/questionnaires/messages.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/variables")
				.Include("~/Scripts/Project/questionnaires/variables.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/screens")
				.Include("~/Scripts/Project/questionnaires/screens.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/editquestionnairefolder")
				.Include("~/Scripts/Project/questionnaires/editquestionnairefolder.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/questionnaires/updateQuestionnaire")
				.Include("~/Scripts/Project/questionnaires/updateQuestionnaire.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/callbacks/rules")
				.Include("~/Scripts/Project/callbacks/rules/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/callbacks/extendedrules")
				.Include("~/Scripts/Project/callbacks/extendedrules/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/callbacks/shifts")
				.Include("~/Scripts/Project/callbacks/shifts/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/callbacks/timeslots")
				.Include("~/Scripts/Project/callbacks/timeslots/*.js")
			);
			// The caseFilter scripts are listed before the assignments scripts here, so the filter
			// code has run when the assignment scripts execute.
			bundles.Add(
				new ScriptBundle("~/bundles/project/callbacks/assignments")
				.Include("~/Scripts/Project/caseFilter/*.js")
				.Include("~/Scripts/Project/callbacks/assignments/*.js")
			);
			// The path keeps a trailing slash that views must repeat, and the source folder uses
			// the taskSchedules casing.
			bundles.Add(
				new ScriptBundle("~/bundles/project/taskschedules/")
				.Include("~/Scripts/Project/taskSchedules/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/project/folderproperties")
				.Include("~/Scripts/Project/folderproperties.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/admin")
				.Include("~/Scripts/Admin/*.js")
			);
			bundles.Add(
				new ScriptBundle("~/bundles/portal")
				.Include("~/Scripts/Portal/*.js")
			);
			// Carries its own copies of jquery.fancybox.js, underscore.js and a4.modaldialog.js,
			// which also reach pages through ~/bundles/plugins and ~/bundles/shared/scripts.
			// Because of this, the error bundle does not depend on those two being rendered.
			bundles.Add(
				new ScriptBundle("~/bundles/error")
				.Include("~/Scripts/Plugins/FancyBox/jquery.fancybox.js")
				.Include("~/Scripts/Plugins/underscore.js")
				.Include("~/Scripts/Components/a4.modaldialog.js")
			);

			// Builds the main stylesheet bundle in a variable before adding it. reset.css is
			// listed first so the later sheets restyle from a reset baseline. The Selectize
			// default theme follows the base selectize.css so its rules win when selectors are
			// equally specific.
			var mainStyleSheets = new StyleBundle("~/Content/Style/css")
				.Include("~/Content/Style/reset.css")
				.Include("~/Content/Style/master.css")
				.Include("~/Content/Style/ui-elements.css")
				.Include("~/Content/Style/typography.css")
				.Include("~/Content/Style/jquery-ui.custom.css")
				.Include("~/Content/Style/bootstrap-colorpicker.css")
				.Include("~/Content/Style/custom-scroll.css")
				.Include("~/Content/Style/jquery.mCustomScrollbar.css")
				.Include("~/Content/Style/font-awesome.css")
				.Include("~/Content/Style/animate.css")
				.Include("~/Content/Style/Selectize/selectize.css")
				.Include("~/Content/Style/Selectize/selectize.default.css")
				.Include("~/Content/Style/Notification.css");

			// Registering happens only at this Add call; the Include chain above just builds the
			// bundle object.
			bundles.Add(mainStyleSheets);

			bundles.Add(
				new StyleBundle("~/Content/Style/offline")
				.Include("~/Content/Style/offline.css")
			);
			// The bundle path sits in the same folder as the matched files, so relative url()
			// references inside them resolve the same way in bundled and unbundled mode. The same
			// holds for most of the style bundles below.
			bundles.Add(
				new StyleBundle("~/Content/Style/Fancybox/css")
				.Include("~/Content/Style/Fancybox/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Froala/css")
				.Include("~/Content/Style/Froala/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Home/css")
				.Include("~/Content/Style/Home/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Panel/css")
				.Include("~/Content/Style/Panel/*.css")
			);
			// Combines every Library stylesheet with questionnaireEditor.css from the Survey
			// folder. In optimized mode, relative url() references in that Survey file resolve
			// from the Library path.
			bundles.Add(
				new StyleBundle("~/Content/Style/Library/css")
				.Include("~/Content/Style/Library/*.css")
				.Include("~/Content/Style/Survey/questionnaireEditor.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Portal/css")
				.Include("~/Content/Style/Portal/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Theme/css")
				.Include("~/Content/Style/Theme/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/OutgoingSMS/css")
				.Include("~/Content/Style/OutgoingSMS/*.css")
			);

			// Lists three survey sheets explicitly. The MySurveys and StructurePrint bundles that
			// follow each reuse a subset of these same files.
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/css")
				.Include("~/Content/Style/Survey/questionnaireEditor.css")
				.Include("~/Content/Style/Survey/mySurveys.css")
				.Include("~/Content/Style/Survey/questionnaireStructure.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/MySurveys/css")
				.Include("~/Content/Style/Survey/mySurveys.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/StructurePrint/css")
				.Include("~/Content/Style/Survey/questionnaireEditor.css")
				.Include("~/Content/Style/Survey/questionnaireStructure.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Settings/css")
				.Include("~/Content/Style/Survey/Settings/settings.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/ImportExport/css")
				.Include("~/Content/Style/Survey/ImportExport/importExport.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Analyze/css")
				.Include("~/Content/Style/Survey/Analyze/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/AdvancedAnalytics/css")
				.Include("~/Content/Style/Survey/AdvancedAnalytics/*.css")
			);
			// The bundle path folds Common into the folder name, so its URL directory differs from
			// the AdvancedAnalytics/Common folder the files come from.
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/AdvancedAnalyticsCommon/css")
				.Include("~/Content/Style/Survey/AdvancedAnalytics/Common/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/NpsAnalytics/css")
				.Include("~/Content/Style/Survey/NpsAnalytics/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/TextHighlighter/css")
				.Include("~/Content/Style/Survey/TextHighlighter/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/ImageHeatMap/css")
				.Include("~/Content/Style/Survey/ImageHeatMap/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Responses/css")
				.Include("~/Content/Style/Survey/Responses/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Distribute/css")
				.Include("~/Content/Style/Survey/Distribute/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Distribute/ImportSample/css")
				.Include("~/Content/Style/Survey/Distribute/ImportSample/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Distribute/TorriraAudience/css")
				.Include("~/Content/Style/Survey/Distribute/TorriraAudience/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Simulation/css")
				.Include("~/Content/Style/Survey/Simulation/simulation.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Translate/css")
				.Include("~/Content/Style/Survey/Translate/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Quotas/css")
				.Include("~/Content/Style/Survey/quotas.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Settings/css")
				.Include("~/Content/Style/Settings/*.css")
			);
			// Repeats ui-elements.css from the main bundle and adds the editor and preview sheets,
			// so a page can style a preview with this bundle alone.
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Preview/css")
				.Include("~/Content/Style/ui-elements.css")
				.Include("~/Content/Style/Survey/questionnaireEditor.css")
				.Include("~/Content/Style/Survey/questionnairePreview.css")
			);
			// As with the matching script bundle, the lower-case path differs from the
			// SF_CustomIntegration folder name it reads from.
			bundles.Add(
				new StyleBundle("~/Content/Style/Settings/Integrations/sfcustomintegration/css")
				.Include("~/Content/Style/Settings/Integrations/SF_CustomIntegration/*.css")
			);
			// Shared survey styles are bundled on their own for pages that combine them with one
			// of the survey area bundles above.
			bundles.Add(
				new StyleBundle("~/Content/Style/Survey/Shared/css")
				.Include("~/Content/Style/Survey/Shared/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Project/css")
				.Include("~/Content/Style/Project/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Project/Extraction/css")
				.Include("~/Content/Style/Project/Extraction/*.css")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/Settings/MultiMode/css")
				.Include("~/Content/Style/Settings/MultiMode/*.css")
			);
			// A script bundle and a style bundle share the theme-editor name. They do not clash
			// because one lives under ~/bundles and the other under ~/Content/Style.
			bundles.Add(
				new ScriptBundle("~/bundles/theme-editor")
				.Include("~/Scripts/Survey/Themes/theme-editor.js")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/theme-editor")
				.Include("~/Content/Style/theme-editor.css")
			);
			// Word import is registered the same way as theme-editor: a one-file script bundle
			// paired with a one-file style bundle of the same name under the styles path.
			bundles.Add(
				new ScriptBundle("~/bundles/word-import")
				.Include("~/Scripts/Survey/WordImport/word-import.js")
			);
			bundles.Add(
				new StyleBundle("~/Content/Style/word-import")
				.Include("~/Content/Style/word-import.css")
			);
		}
	}
}
