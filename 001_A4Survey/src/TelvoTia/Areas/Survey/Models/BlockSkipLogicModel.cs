/*
 * Holds a block's id, its skip logic and an auto-save flag for the survey editor. The skip logic
 * is the block's stored logic unless a JSON string is passed in, in which case the deserialized
 * JSON replaces it.
 */
using Evsano.API.Entities;
using Evsano.Data;
using A4Survey.Helpers;
using Newtonsoft.Json;
using Torrira.SAT.DAL.Entities;
using System.Web;
using Evsano.API.SAT;
using Evsano.Model.SAT.Converters;

namespace TelvoTia.Areas.Survey.Models
{
    public class BlockSkipLogicModel
    {
        public BlockSkipLogicModel() { }

        public BlockSkipLogicModel(IQuestionnaireContext context, IBlock block, string skipLogic, bool autoSave = false)
        {
            JsonSkipLogicConverter converter = null;

            BlockId = block.Id;

            // Any non-empty JSON replaces the stored logic. The converter is built only on this
            // path, from the questionnaire context.
            SkipLogic = string.IsNullOrEmpty(skipLogic) ? block.SkipLogic : JsonConvert.DeserializeObject<ISkipLogic>(skipLogic,
                            new[]
                            {
                                converter ?? (converter = new JsonSkipLogicConverter(context))
                            });

            AutoSave = autoSave;
        }

        public int BlockId { get; set; }

        public ISkipLogic SkipLogic { get; set; }

        public bool AutoSave { get; set; }
    }
}
