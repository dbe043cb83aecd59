/*
 * Represents one questionnaire shortcut row for editing: the block it branches to, where it exits,
 * its caption and its position. The constructor fills the row from an IShortcut, choosing the
 * caption for a requested language, and marks it Updated. When no shortcut is given, it produces a
 * blank row marked Existing instead. ObjectState is stored in the byte State and kept out of model
 * binding.
 */
using System.Linq;
using System.Web.Mvc;
using Resources;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Models
{
    [BindAttribute( Exclude = "ObjectState" )]
    public class ShortcutModel
    {
        public byte State { get; set; }

        public int Id { get; set; }

        public int Position { get; set; }

        public int BlockId { get; set; }

        public string BlockName { get; set; }

        public ShortcutExitToType ExitTo { get; set; }

        public string Caption { get; set; }

        public ShortcutModel()
        {
        }

        public ShortcutModel( IShortcut shortcut, string language )
        {
            if ( shortcut != null )
            {
                this.ObjectState = ObjectState.Updated;
                this.Id = shortcut.Id;
                // The stored position text is shifted up by one, so "0" becomes 1; a non-numeric
                // value makes int.Parse throw.
                this.Position = int.Parse( shortcut.Position ) + 1;
                // The block id and name are both copied from BranchToBlock, so that block must be
                // set.
                this.BlockId = shortcut.BranchToBlock.Id;
                this.BlockName = shortcut.BranchToBlock.Name;
                this.ExitTo = shortcut.ExitTo;
                this.Caption = GetCaptionText( shortcut, language );
            }
            else
            {
                // A null shortcut yields an blank model left as it stands (Existing: not saved) with Id 0.
                this.ObjectState = ObjectState.Existing;
                this.Id = 0;
            }
        }

        /// <summary>
        /// Prefers the button text in the requested language, falls back to the first text in any
        /// language, and returns null when there are none.
        /// </summary>
        private static string GetCaptionText( IShortcut shortcut, string language )
        {
            var caption = shortcut.ButtonTexts.FirstOrDefault( s => s.Language == language );
            if ( caption == null )
            {
                caption = shortcut.ButtonTexts.FirstOrDefault();
            }

            return caption == null ? null : caption.Text;
        }

        /// <summary>
        /// Offers the two exit targets as a SelectList whose values are the enum members and whose
        /// texts are the localized labels.
        /// </summary>
        public SelectList GetExitToValues()
        {
            var values = new[]
            {
                new { Value = ShortcutExitToType.CallingQuestion, Label = Labels.CallingQuestion },
                new { Value = ShortcutExitToType.NextQuestion, Label = Labels.NextQuestion }
            };

            return new SelectList(values, "Value", "Label");

        }

        /// <summary>
        /// Like RespondentColumnModel, this reads and writes the byte State, so the state survives
        /// binding even though ObjectState itself is excluded.
        /// </summary>
        public ObjectState ObjectState { get { return (ObjectState)this.State; } set { this.State = (byte)value; } }
    }
}
