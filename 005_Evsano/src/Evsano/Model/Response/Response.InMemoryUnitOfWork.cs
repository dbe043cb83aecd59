/*
 * In-memory unit of work for six response entity types. The constructor creates one repository for
 * each type, which the base class registers and subscribes to so that adds and removes are queued,
 * and read-only properties expose them. RefreshRepositories, which the base SaveChanges calls,
 * rehashes all six. The two hook overrides test the entity's type and return in every case, so
 * neither does any further work for any type.
 */
using Lorvelin.Model.ResponseModel;

namespace Evsano.Model.Response{
	public class InMemoryUnitOfWork : Evsano.Model.InMemoryUnitOfWork, IUnitOfWork {


	private IRepository<Response_Historic> _response_Historics;
	private IRepository<Response_Respondent> _response_Respondents;
	private IRepository<Response_Response> _response_Responses;
	private IRepository<Response_Quota> _response_Quotas;
	private IRepository<Response_EmailInvitation> _response_EmailInvitations;
	private IRepository<Response_EmailInvitationHistory> _response_EmailInvitationHistories;
	
    /// <summary>
    /// The base field initializer has already built the repositories dictionary before this body
    /// runs. Each type may be created only once, since a second registration throws.
    /// </summary>
    public InMemoryUnitOfWork()
		{
            _response_Historics = CreateRepository<Response_Historic>();
            _response_Respondents = CreateRepository<Response_Respondent>();
            _response_Responses = CreateRepository<Response_Response>();
            _response_Quotas = CreateRepository<Response_Quota>();
            _response_EmailInvitations = CreateRepository<Response_EmailInvitation>();
            _response_EmailInvitationHistories = CreateRepository<Response_EmailInvitationHistory>();
        }



	/// <summary>
	/// Must list every repository the constructor creates, or one that is left out may keep
	/// entities under stale hash codes after ids are assigned.
	/// </summary>
	protected override void RefreshRepositories(){
		RefreshRepository(_response_Historics);
		RefreshRepository(_response_Respondents);
		RefreshRepository(_response_Responses);
		RefreshRepository(_response_Quotas);
		RefreshRepository(_response_EmailInvitations);
		RefreshRepository(_response_EmailInvitationHistories);
		
		}
		
		public IRepository<Response_Historic> Response_Historics{
			get { return _response_Historics; }
		}
		
		public IRepository<Response_Respondent> Response_Respondents{
			get { return _response_Respondents; }
		}
		
		public IRepository<Response_Response> Response_Responses{
			get { return _response_Responses; }
		}
		
		public IRepository<Response_Quota> Response_Quotas{
			get { return _response_Quotas; }
		}
		
		public IRepository<Response_EmailInvitation> Response_EmailInvitations{
			get { return _response_EmailInvitations; }
		}
		
		public IRepository<Response_EmailInvitationHistory> Response_EmailInvitationHistories{
			get { return _response_EmailInvitationHistories; }
		}
		

		/// <summary>
		/// Response_Response has no branch and falls through to the end, with the same result as
		/// the listed types.
		/// </summary>
		protected override void EntityAddedToRepository(IRepository repository, object entity)
        {
        	if (entity is Response_EmailInvitationHistory) {
        		
        		return;
        	}
        	if (entity is Response_EmailInvitation) {
        		
        		return;
        	}
        	if (entity is Response_Historic) {
        		
        		return;
        	}
        	if (entity is Response_Quota) {
        		
        		return;
        	}
        	if (entity is Response_Respondent) {
        		
        		return;
        	}
        	
            
        }

        /// <summary>
        /// Mirrors EntityAddedToRepository for removals, so every type, listed or not, leaves the
        /// method without further action.
        /// </summary>
        protected override void EntityRemovedFromRepository(IRepository repository, object entity)
        {
        	if (entity is Response_EmailInvitationHistory) {
        		
        		return;
        	}
        	if (entity is Response_EmailInvitation) {
        		
        		return;
        	}
        	if (entity is Response_Historic) {
        		
        		return;
        	}
        	if (entity is Response_Quota) {
        		
        		return;
        	}
        	if (entity is Response_Respondent) {
        		
        		return;
        	}
        	
        }
		
	}
    
	
}
