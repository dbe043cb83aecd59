/*
 * Reads and removes theme default texts through the unit of work, with the item queries filtered
 * by the context's UseS2 flag.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SAT.BLL.Facades
{
	public class ThemeDefaultTextFacade : EntityFacade<IThemeDefaultText>, IThemeDefaultTextFacade
	{
		#region Constructor

		internal ThemeDefaultTextFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context)
			: base(_unitOfWork, _context)
		{ }

		#endregion Constructor

		#region IEntityFacade interface

		public override IThemeDefaultText GetById(int _id)
		{
			IThemeDefaultText textModel = unitOfWork.ThemeDefaultTexts.FindById(_id);
			// Unlike GetByItem, which returns null, a missing id throws ItemNotFoundException
			// here.
			if (textModel == null)
			{
				throw new ItemNotFoundException(_id);
			}
			return textModel;
		}

		public override void Delete(IThemeDefaultText entity)
		{
			unitOfWork.ThemeDefaultTexts.Remove(entity);
		}

		#endregion IEntityFacade interface

		#region IThemeDefaultTextFacade interface

		public IThemeDefaultText GetByItem(Evsano.API.Enums.ThemeDefaultTextItem item)
		{
			// The enum is cast to byte to compare with the stored Item value, and when several
			// rows match, the first one is returned.
			return unitOfWork.ThemeDefaultTexts.FindWhere(x => x.UseS2 == context.UseS2 && x.Item == (byte)item).FirstOrDefault();
		}

		public IEnumerable<IThemeDefaultText> GetAll()
		{
			// ToArray runs the query at once, so callers get a fixed snapshot.
			return unitOfWork.ThemeDefaultTexts.FindWhere(t => t.UseS2 == context.UseS2).ToArray();
		}

		#endregion IThemeDefaultTextFacade interface
	}
}
