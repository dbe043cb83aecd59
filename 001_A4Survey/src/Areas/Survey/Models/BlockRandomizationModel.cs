/*
 * Carries one block randomization row between an IBlocksRandomization entity and the settings
 * form. The entity constructor copies ids, block names, the pattern and, for synchronized rows,
 * the partner's position, while a null argument builds a blank New row. ObjectState is kept in the
 * byte State, so only State passes through binding.
 */
using System.Web.Mvc;
using Evsano.API.Entities;
using Evsano.API.Enums;
using A4Survey.Areas.Survey.Helpers;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The binder skips ObjectState, so a posted row's state arrives only through State, and
    /// ObjectState reads it back as an enum cast.
    /// </summary>
    [BindAttribute(Exclude = "ObjectState")]
    public class BlockRandomizationModel
    {
        public byte State { get; set; }
        public int Id { get; set; }
        public int Position { get; set; }
        public int StartEntityId { get; set; }
        public string StartEntityName { get; set; }
        public int EndEntityId { get; set; }
        public string EndEntityName { get; set; }
        public RandomizationPattern Pattern { get; set; }

        public int? SynchronizedWith { get; set; }

        public ObjectState ObjectState
        {
            get
            {
                return (ObjectState)State;
            }
            set
            {
                State = (byte)value;
            }
        }

        public BlockRandomizationModel()
        {
        }

        public BlockRandomizationModel(IBlocksRandomization randomization)
        {
            if(randomization != null)
            {
                ObjectState = ObjectState.Existing;
                Id = randomization.Id;
                Position = randomization.Position;
                StartEntityId = randomization.StartBlockId;
                StartEntityName = randomization.StartBlock.Name;
                EndEntityId = randomization.EndBlockId;
                EndEntityName = randomization.EndBlock.Name;
                Pattern = randomization.RandomizationPattern;

                // SynchronizedWith holds the partner's Position, not its Id, and stays null for
                // other patterns or when no partner is linked.
                if(randomization.RandomizationPattern == RandomizationPattern.Synchronized)
                {
                    if (randomization.SynchronizeWith != null)
                    {
                        SynchronizedWith = randomization.SynchronizeWith.Position;
                    }
                }
            }
            else
            {
                // Blank rows use 0 for ids and SynchronizedWith;
                // SettingsQuestionnaireModel.Validate treats a 0 block id as unselected and a 0
                // partner like null.
                ObjectState = ObjectState.New;
                Id = 0;
                Position = 0;
                StartEntityId = 0;
                StartEntityName = "";
                EndEntityId = 0;
                EndEntityName = "";
                Pattern = default(RandomizationPattern);
                SynchronizedWith = 0;
            }
        }

        /// <summary>
        /// Only Value and Label become option value and text; Classes stays on each source item and
        /// marks the synchronized choice.
        /// </summary>
        public SelectList GetSynchronizationValues()
        {
            return new SelectList(new[]{
                new{ Value = RandomizationPattern.Permutation, Label = Resources.Labels.Permutation, Classes = "" },
                new{ Value = RandomizationPattern.Rotation, Label = Resources.Labels.Rotation, Classes = "" },
                new{ Value = RandomizationPattern.Synchronized, Label = Resources.Labels.Synchronized, Classes =  "v-SyncItem" }
                } ,"Value", "Label");
        }
    }
}
