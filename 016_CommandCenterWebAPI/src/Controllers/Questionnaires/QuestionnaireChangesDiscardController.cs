/*
 * Discards a batch of pending questionnaire changes and then commits, in one call at the end, the
 * transactions that put back what each discarded change replaced. For each id whose transaction is
 * still pending, it either reuses the earlier similar transaction that
 * LoadPreviousSimilarTransaction returns, or, for the language-text commands in the switch, builds
 * a completed copy whose data is the current primary-language text of the question, choice, screen
 * or error message. Ids that are not pending are skipped without error. Each pending change is
 * discarded inside the loop, and the collected transactions go to QueFileManager only when at
 * least one was gathered.
 */
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Attributes;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Data.Questionnaire;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireChangesDiscardController : BaseApiController
    {
        /// <summary>
        /// Discards pending changes by ids and commits existent opposite
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeIds"></param>
        /// <returns></returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "DELETE_PENDINGTRANSACTION")]
        public HttpResponseMessage Post(int questionnaireId, [FromBody] int[] changeIds)
        {
            var primarySqlServer = CurrentIdentity.DirectoryServerClient.GetPrimarySqlServer();
            var vxDbClient = new VxDbClient(VxDbType.Sql, primarySqlServer.SqlServer.GetConnectionString(primarySqlServer.SystemDatabase));

            var transactionManager = new QuestionnaireTransactionManager(vxDbClient, questionnaireId, CurrentIdentity.DSUserId);
            // Collects both kinds of transaction to commit: earlier transactions reused as they
            // are, and completed copies built below.
            var commitedChanges = new ArrayList();

            // Ids are handled one by one in request order; a repeated id is loaded again and, once
            // discarded, is no longer pending on the second pass.
            foreach (var id in changeIds)
            {
                var item = new QuestionnaireTransaction(vxDbClient, id);
                // Only pending changes are touched; a completed or already discarded id is skipped
                // silently and still yields 200.
                if (item.Status == TransactionStatus.Pending)
                {
                    // A non-null result is an earlier transaction for the same target, which is
                    // committed as it stands instead of building a reverse.
                    var oppositeTransactionOfTheSameType = QuestionnaireTransaction.LoadPreviousSimilarTransaction(vxDbClient, id);

                    if (oppositeTransactionOfTheSameType != null)
                    {
                        commitedChanges.Add(oppositeTransactionOfTheSameType);
                    }
                    else
                    {
                        //Commit the reverse of the discarded change
                        var transactionCompleted = item.Copy(TransactionStatus.Completed);
                        // The language and the primary language are read before the discard at the
                        // end of this branch, while the pending transaction still holds its
                        // parameters.
                        var transactionLanguage = item.GetParam(TransactionParametere.TransactionLanguage);
                        var primaryLanguage = QuestionnaireManager.GetQuestionnaire(questionnaireId).PrimaryLanguage;

                        // Question accessor for the change's alias; the choice, short label, long
                        // label and message cases read their restored text from it in the primary
                        // language.
                        var dbQuestion = new DBQuestion(transactionCompleted.QuestionnaireId, transactionCompleted.QuestionAlias, int.MinValue, null, null, null, null, null, null, null, null);

                        // A command outside these cases adds nothing to commitedChanges, so the
                        // pending change is only discarded and nothing is restored for it.
                        switch (transactionCompleted.ActionCommand)
                        {
                            case TransactionCommand.ChangeChoicelabelLanguage:
                                {
                                    var choiceId = 0;
                                    // If the stored choice code is not numeric, TryParse leaves
                                    // choiceId at 0 and the label of choice 0 is read; the
                                    // original code text is still copied as the ChoiceCode
                                    // parameter.
                                    int.TryParse(item.GetParam(TransactionParametere.ChoiceCode), out choiceId);
                                    transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                    transactionCompleted.AddParameter(TransactionParametere.ChoiceCode, item.GetParam(TransactionParametere.ChoiceCode));
                                    transactionCompleted.AddParameter(TransactionParametere.TransactionData, dbQuestion.GetChoiceLabel(choiceId, primaryLanguage));
                                    commitedChanges.Add(transactionCompleted);
                                    break;
                                }
                            case TransactionCommand.ChangeQuestionshortLabelLanguage:
                                transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionData, dbQuestion.GetShortLabel(primaryLanguage));
                                commitedChanges.Add(transactionCompleted);
                                break;
                            case TransactionCommand.ChangeQuestionlongLabelLanguage:
                                transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionData, dbQuestion.GetLongLabel(primaryLanguage));
                                commitedChanges.Add(transactionCompleted);
                                break;
                            case TransactionCommand.ChangeQuestionMessageLanguage:
                                transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionData, dbQuestion.GetMessage(primaryLanguage));
                                commitedChanges.Add(transactionCompleted);
                                break;
                            case TransactionCommand.ChangeScreenTextLanguage:
                                // For screen commands the alias field holds the screen number as
                                // text; int.Parse throws a FormatException if it is not numeric,
                                // stopping the request before later ids are processed.
                                var screen = new DBQuestionnaireScreen(item.QuestionnaireId, int.Parse(transactionCompleted.QuestionAlias));
                                transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionData, screen.GetText(primaryLanguage));
                                commitedChanges.Add(transactionCompleted);
                                break;
                            case TransactionCommand.ChangeErrorMessageLanguage:
                                // For error-message commands the alias field holds the error id as
                                // text, parsed the same way as the screen number above.
                                var errorMessage = new DBQuestionnaireErrorMessages(item.QuestionnaireId).GetErrorMessage(int.Parse(transactionCompleted.QuestionAlias), primaryLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionLanguage, transactionLanguage);
                                transactionCompleted.AddParameter(TransactionParametere.TransactionData, errorMessage);
                                commitedChanges.Add(transactionCompleted);
                                break;
                        }
                    }
                    // Discarding happens for every pending id, whichever branch ran and even when
                    // no reverse transaction was added.
                    transactionManager.DiscardTransaction(id);
                }
            }

            // When nothing was collected, no file manager is created and only the discards above
            // have taken effect.
            if (commitedChanges.Count > 0)
            {
                var fileManager = new QueFileManager(CurrentIdentity.DirectoryServerClient);
                fileManager.CommitPendingTransactions(questionnaireId, commitedChanges);
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
