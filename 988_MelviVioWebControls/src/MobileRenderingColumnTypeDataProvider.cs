/*
 * Adapts a column-type data provider for mobile rendering. It narrows when an answer is required
 * for variable cells, fixes two settings for image-selector columns, and routes choice text
 * through the control provider.
 */
using System;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls
{
	public class MobileRenderingColumnTypeDataProvider : RenderingColumnTypeDataProvider
	{
		public override AnswerRequired AnswerRequired
		{
			get
			{
				if (base.AnswerRequired == AnswerRequired.Yes && base.CurrentRow is VariableRow && base.CurrentColumn is VariableColumn)
				{
					// The base value Yes holds only if both the variable row and the variable
					// column require an answer; if either opts out, the result is No.
					if (!(base.CurrentRow as VariableRow).AnswerRequired || !(base.CurrentColumn as VariableColumn).AnswerRequired)
					{
						return AnswerRequired.No;
					}
					return AnswerRequired.Yes;
				}
				else
				{
					return base.AnswerRequired;
				}
			}
		}

		public MobileRenderingColumnTypeDataProvider(IControlDataProvider controlProvider, Row row, Column column) : base(controlProvider, row, column)
		{
		}

		public override T GetSetting<T>(string name)
		{
			// For image-selector columns, two setting names return fixed string values converted
			// to the requested type; other names and column types use the base.
			if (base.CurrentColumn.ColumnType == ColumnType.ImageSelector)
			{
				if (name == "ShowChoiceText")
				{
					return (T)((object)Convert.ChangeType("Bottom", typeof(T)));
				}
				if (name == "DisplayOrder")
				{
					return (T)((object)Convert.ChangeType(Evsano.API.SurveyControls.WebControlSettings.DisplayOrder.TextAndImage.ToString(), typeof(T)));
				}
			}
			return base.GetSetting<T>(name);
		}

		public override string GetChoiceText(IChoice choice)
		{
			// The explicit cast throws InvalidCastException if controlProvider does not implement
			// IChoiceProvider.
			return ((IChoiceProvider)this.controlProvider).GetChoiceText(choice);
		}
	}
}
