/*
 * Unit of work for response data, with repositories for respondents, responses, historic records,
 * quotas, and email invitations with their history, all typed from the Lorvelin response model.
 */
using Lorvelin.Model.ResponseModel;

namespace Evsano.Model.Response
{
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
		IRepository<Lorvelin.Model.ResponseModel.Response_Historic> Response_Historics { get; }
		IRepository<Lorvelin.Model.ResponseModel.Response_Respondent> Response_Respondents { get; }
		IRepository<Lorvelin.Model.ResponseModel.Response_Response> Response_Responses { get; }
		IRepository<Lorvelin.Model.ResponseModel.Response_Quota> Response_Quotas { get; }
		IRepository<Lorvelin.Model.ResponseModel.Response_EmailInvitation> Response_EmailInvitations { get; }
		IRepository<Lorvelin.Model.ResponseModel.Response_EmailInvitationHistory> Response_EmailInvitationHistories { get; }
    }
}
