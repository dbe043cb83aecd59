/*
 * Prepares the question-type picker for one questionnaire. It holds three browser models, for
 * existing questionnaires, the user's library and the public library, plus the list of question
 * types a user may insert. The type list starts with a fixed set, then gains types gated by
 * license features. Only when the questionnaire context uses S2 does it gain more types, gated by
 * client feature toggles. The list is finally sorted by localized label.
 */
using A4Survey.Models;
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using TelvoTia.Areas.Survey.Models;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionSelectorModel
    {
        #region properties
        public BrowserQuestionnairesModel QuestionnairesModel { get; set; }

        public MyLibraryModel MyLibraryModel { get; set; }

        public PublicLibraryModel PublicLibraryModel { get; set; }

        public IList<SelectorBasicType> SelectorTypes { get; set; }
        #endregion

        #region constructor

        public QuestionSelectorModel(int questionnaireId)
        {
            // The context is fetched once and shared by the library model and the S2 check below.
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, questionnaireId, Context.Current.Session.User.Id, false);
            // All three browser models are built in question mode, and only MyLibraryModel
            // receives the context.
            this.QuestionnairesModel = new BrowserQuestionnairesModel(QuestionBrowserSections.Questionnaires);
            this.MyLibraryModel = new MyLibraryModel(LibraryBrowserMode.Question, questionnaireContext);
            this.PublicLibraryModel = new PublicLibraryModel(LibraryBrowserMode.Question);
            // Each entry pairs a number, an image key, a localized label and a flag. Every fixed
            // entry passes false, and only the toggle-gated S2 types below pass true. The order
            // written here does not matter because of the final sort.
            this.SelectorTypes = new List<SelectorBasicType>()
        {
            new SelectorBasicType(931,"imgAutoComplete",Resources.Types.QuestionTypesAutoComplete,false),
            new SelectorBasicType(919,"imgCardSort",Resources.Types.QuestionTypesCardSort,false),
            new SelectorBasicType(923,"imgCustomQuestion",Resources.Types.QuestionTypesCustomQuestion,false),
            new SelectorBasicType(911,"imgDateTimeAnswer",Resources.Types.QuestionTypesDateTimeAnswer,false),
            new SelectorBasicType(924,"imgDescription",Resources.Types.QuestionTypesDescription,false),
            new SelectorBasicType(920,"imgDragDropRanking",Resources.Types.QuestionTypesDragDropRanking,false),
            new SelectorBasicType(921,"imgDrillDown",Resources.Types.QuestionTypesDrillDown,false),
            new SelectorBasicType(905,"imgDropDownList",Resources.Types.QuestionTypesDropDownList,false),
            new SelectorBasicType(912,"imgEmailAddressAnswer",Resources.Types.QuestionTypesEmailAddressAnswer,false),
            new SelectorBasicType(914,"imgHybridGrid",Resources.Types.QuestionTypesHybridGrid,false),
            new SelectorBasicType(922,"imgImageAreaEvaluator",Resources.Types.QuestionTypesImageAreaEvaluator,false),
            new SelectorBasicType(908,"imgImageAreaSelector",Resources.Types.QuestionTypesImageAreaSelector,false),
            new SelectorBasicType(916,"imgImageChoiceGrid",Resources.Types.QuestionTypesImageChoiceGrid,false),
            new SelectorBasicType(907,"imgImageSelector",Resources.Types.QuestionTypesImageSelector,false),
            new SelectorBasicType(910,"imgNumericAnswer",Resources.Types.QuestionTypesNumericAnswer,false),
            new SelectorBasicType(913,"imgOpenEndAnswer",Resources.Types.QuestionTypesOpenEndAnswer,false),
            new SelectorBasicType(925,"imgRespondentEmail",Resources.Types.QuestionTypesRespondentEmail,false),
            new SelectorBasicType(926,"imgRespondentLanguage",Resources.Types.QuestionTypesRespondentLanguage,false),
            new SelectorBasicType(928,"imgRespondentMetaData",Resources.Types.QuestionTypesRespondentMetaData,false),
            new SelectorBasicType(927,"imgRespondentTimeZone",Resources.Types.QuestionTypesRespondentTimeZone,false),
            new SelectorBasicType(917,"imgRunningTotal",Resources.Types.QuestionTypesRunningTotal,false),
            new SelectorBasicType(906,"imgSlider",Resources.Types.QuestionTypesSlider,false),
            new SelectorBasicType(918,"imgStarRatingGrid",Resources.Types.QuestionTypesStarRatingGrid,false),
            new SelectorBasicType(939,"imgNetPromoter",Resources.Types.QuestionTypesNetPromoter,false),
            new SelectorBasicType(941,"imgRespondentPhone",Resources.Types.QuestionTypesRespondentPhone,false),
                                     new SelectorBasicType(943,"imgTimer",Resources.Types.QuestionTypesTimer,false),
                                     new SelectorBasicType(945,"imgNumericRanking",Resources.Types.QuestionTypesNumericRanking,false),
                                     new SelectorBasicType(950,"imgSecuredTemporaryVariable",Resources.Types.QuestionTypesSecuredTemporaryVariable,false)
        };

            // License features are checked on the global data context, not on the questionnaire,
            // so these two types appear or not regardless of which questionnaire is open.
            if (DataContext.Current.License.HasFeature(FeatureType.LookupTables))
            {
                this.SelectorTypes.Add(new SelectorBasicType(933, "imgLookupTable", Resources.Types.QuestionTypesLookupTable, false));
            }

            if (DataContext.Current.License.HasFeature(FeatureType.FileUploadQuestion))
            {
                this.SelectorTypes.Add(new SelectorBasicType(935, "imgFileUpload", Resources.Types.QuestionTypesFileUpload, false));
            }

            // The signature type needs only S2. Each of the next three also needs its client
            // setting, which is read with a default of false when absent.
            if (questionnaireContext.UseS2)
            {
                this.SelectorTypes.Add(new SelectorBasicType(947, "imgSignature", Resources.Types.QuestionTypesSignature, false));
                // Toggle keys are passed by enum member name through ToString, so renaming an enum
                // member changes the setting key looked up.
                if (DataContext.Current.Configuration.GetClientSetting<bool>(Evsano.API.Enums.Security.FeatureToggleKey.EnableTextHighlighter.ToString(), false))
                {
                    this.SelectorTypes.Add(new SelectorBasicType(949, "imgTextHighlighter", Resources.Types.QuestionTypesTextHighlighter, true));
                }

                if (DataContext.Current.Configuration.GetClientSetting<bool>(Evsano.API.Enums.Security.FeatureToggleKey.EnableHeatMap.ToString(), false))
                {
                    this.SelectorTypes.Add(new SelectorBasicType(951, "imgHeatMap", Resources.Types.QuestionTypesHeatMap, true));
                }

                if (DataContext.Current.Configuration.GetClientSetting<bool>(Evsano.API.Enums.Security.FeatureToggleKey.EnableCarrousel.ToString(), false))
                {
                    this.SelectorTypes.Add(new SelectorBasicType(952, "imgCarrousel", Resources.Types.QuestionTypesCarrousel, true));
                }
            }

            // OrderBy uses the default string comparer, which follows the current culture, so the
            // order tracks the display language. ToArray leaves SelectorTypes as a fixed-size
            // array, so a later Add on it throws NotSupportedException.
            this.SelectorTypes = this.SelectorTypes.OrderBy(x => x.Label).ToArray();
        }

        #endregion
    }
}
