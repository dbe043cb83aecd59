/*
 * Makes a panel field required only when the model's RequiredFields flags include it. The flags
 * come from a PanelistEditorModel's Current or from a PanelistModel. When it returns false, the
 * conditional base treats the value as valid.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Resources;
using Evsano.API.Panel;
using A4Survey.Areas.Panel.Models;

namespace A4Survey.ValidationAttributes
{
    public class RequiredPanelFieldAttribute : ConditionalRequiredAttribute
    {
        #region private members
        private PanelRequiredFields field;
        #endregion
        #region constructors
        public RequiredPanelFieldAttribute(PanelRequiredFields field)
        {
            this.field = field;
            this.ErrorMessageResourceType = typeof(ErrorMessages);
            this.ErrorMessageResourceName = "RequiredField";
            // Once the field is required, empty strings count as missing.
            AllowEmptyStrings = false;
        }
        #endregion
        #region custom logic
        public override bool IsEnabled<TModel>(TModel model)
        {
            PanelRequiredFields requiredFields = PanelRequiredFields.None;

            PanelistEditorModel editorModel = model as PanelistEditorModel;
            bool hasPersonalDataAccess = false;
            if (editorModel != null && editorModel.Current != null)
            {
                requiredFields = editorModel.Current.RequiredFields;
                // The flag is set when the model reports no access to personal data.
                hasPersonalDataAccess = !editorModel.Current.HasAccessToPersonalData;
            }
            else
            {
                PanelistModel panelistModel = model as PanelistModel;
                if (panelistModel != null)
                {
                    requiredFields = panelistModel.RequiredFields;
                    hasPersonalDataAccess = !panelistModel.HasAccessToPersonalData;
                }
            }

            if (hasPersonalDataAccess)
            {
                // In that case, fields named in PanelistProperties.Private are never required,
                // matched by enum name.
                if (PanelistProperties.Private.Contains(field.ToString()))
                    return false;
            }

            // Any other model type leaves the flags at None, so nothing is required.
            return requiredFields.HasFlag(this.field);
        }
        #endregion
    }
}
