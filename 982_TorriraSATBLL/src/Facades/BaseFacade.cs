/*
 * Keeps the unit of work and questionnaire context that derived facades use for data access and
 * current-questionnaire scoping.
 */
using Evsano.API.SAT;

namespace Torrira.SAT.BLL.Facades
{
	public abstract class BaseFacade
	{
		#region Protected Fields

		protected IUnitOfWork unitOfWork;
		protected IQuestionnaireContext context;

		#endregion Protected Fields

		#region Constructor

		internal BaseFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context)
		{
			unitOfWork = _unitOfWork;
			context = _context;
		}

		#endregion Constructor
	}
}
