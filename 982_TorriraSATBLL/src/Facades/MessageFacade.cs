/*
 * Data access for message texts: message codes, per-questionnaire translated texts and default
 * texts. Lookups go through the shared unit of work, and writes to default texts are committed
 * with its SaveChanges. Copying translations between languages instead calls a stored procedure on
 * a new per-client connection. GetMessageText resolves a text in several steps, falling back from
 * questionnaire text to the default text in the requested language and then to DEFAULT_LANGUAGE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using System.Data.SqlClient;
using Evsano.Data;
using System.Data;
using Torrira.Diagnostic;
using Evsano.API.Enums;
using System.Globalization;
using Resources;
using Evsano.Resources;

namespace Torrira.SAT.BLL.Facades
{
    public class MessageFacade : EntityFacade<IMessageCode>, IMessageFacade
    {
        /// <summary>
        /// Last-resort language in GetMessageText when no default text exists in the requested
        /// language.
        /// </summary>
        private const string DEFAULT_LANGUAGE = "en";

        internal MessageFacade(IUnitOfWork _unitOfWork)
                 : base(_unitOfWork, null)
        {
        }

        internal MessageFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext context)
                 : base(_unitOfWork, context)
        {
        }


        #region IMessagesFacade Members

        public override IMessageCode GetById(int _id)
        {
            // A missing id becomes an exception, so callers never get null back.
            IMessageCode code = unitOfWork.MessageCodes.FindById(_id);

            if (code == null)
            {
                throw new ItemNotFoundException(_id);
            }

            return code;
        }

        public override void Delete(IMessageCode _entity)
        {
            // Nothing in this method calls SaveChanges, so the removal is only staged in the unit
            // of work.
            unitOfWork.MessageCodes.Remove(_entity);
        }

        public List<IMessageCode> GetAllMessages()
        {
            return unitOfWork.MessageCodes.FindAll().ToList();
        }

        public IEnumerable<IQuestionnaireMessageText> GetTextsForQuestionnaire(int questionnaireId, string[] languages)
        {
            // ToArray runs the query now, so the results do not depend on the unit of work staying
            // open.
            return unitOfWork.LocalizableTexts.OfType<QuestionnaireMessageText>()
                                   .Where(lt => lt.QuestionnaireId == questionnaireId &&
                                         languages.Contains(lt.Language)).ToArray();
        }

        public ILocalizableText GetTextByMessageAndLanguage(int _questionnaireId, int _errorMessageId, string _language)
        {
            // SingleOrDefault gives null when nothing matches and throws when more than one row
            // matches.
            return unitOfWork.LocalizableTexts.OfType<QuestionnaireMessageText>()
                                   .Where(lt => lt.QuestionnaireId == _questionnaireId &&
                                         lt.ErrorMessageId == _errorMessageId && lt.Language == _language).SingleOrDefault();
        }

        public void CopyTranslatedMessages(int _clientId, int _questionnaireId, string _oldLanguage, string _newLanguage)
        {
            try
            {
                // Each call opens its own connection to the client's SAT database, apart from the
                // unit of work's changes.
                using (SqlConnection conn = DataContext.Config.CreateNewConnection(AcuityDbTypes.SAT, _clientId))
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_CopyErrorMessages", conn))
                    {
                        conn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                        cmd.Parameters.Add(new SqlParameter("@fromLanguage", _oldLanguage));
                        cmd.Parameters.Add(new SqlParameter("@toLanguage", _newLanguage));

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The bare throw keeps the original stack trace after the error is logged.
                throw;
            }
        }

        public IEnumerable<IDefaultMessageText> GetDefaultMessages(string[] languages)
        {

            return unitOfWork.DefaultMessageTexts.GetQueryable().Where(text => languages.Contains(text.Language)).ToArray();
        }

        public string GetSurveySettingsDefaultMessage(string messageCode, string language)
        {
            // A stored default text for the code name and language is used before the resource
            // fallback.
            IDefaultMessageText result = unitOfWork.DefaultMessageTexts.GetQueryable().Where(text => language.Equals(text.Language) && text.MessageCode.Name == messageCode).FirstOrDefault();
            if (result != null)
            {
                return result.ToString();
            }

            // Builds the resource key from the code name, so code "Foo" reads
            // "TranslateMessage_FooMessage" for that culture.
            return global::Resources.Types.ResourceManager.GetString($"TranslateMessage_{messageCode}Message", new CultureInfo(language, false));
        }

        public void BatchUpdateDefaultMessages(Dictionary<string, string> messages, string language)
        {
            int errorMessageId;
            // The query is deferred, so each FirstOrDefault below queries the store again for this
            // language.
            IEnumerable<IDefaultMessageText> texts = unitOfWork.DefaultMessageTexts.GetQueryable().Where(e => e.Language == language);

            // Keys are message ids as text, and a key that does not parse as an int is skipped.
            foreach (string key in messages.Keys)
            {
                if (int.TryParse(key, out errorMessageId))
                {
                    IDefaultMessageText defaultMessageText = texts.FirstOrDefault(o => o.ErrorMessageId == errorMessageId);
                    if (defaultMessageText == null)
                    {
                        // A text is only created when the message code exists, so unknown ids are
                        // ignored.
                        IMessageCode messageCode = unitOfWork.MessageCodes.FindWhere(o => o.Id == errorMessageId).FirstOrDefault();
                        if (messageCode != null)
                        {
                            // For {"12": "Hi"} with no English text yet for id 12, this adds a new
                            // English text "Hi" for code 12.
                            unitOfWork.DefaultMessageTexts.Add(new DefaultMessageText()
                            {
                                MessageCode = (MessageCode)messageCode,
                                Language = language,
                                Text = messages[key],
                            });
                        }
                    }
                    else
                    {
                        // An existing text is changed in place and is persisted by the single
                        // SaveChanges below.
                        defaultMessageText.Text = messages[key];
                    }
                }
            }
            // One SaveChanges commits all inserts and updates from the loop together.
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        /// <param name="questionnaireId">The questionnaire id.</param>
        /// <param name="messageCode">The message code.</param>
        /// <param name="language">The language.</param>
        /// <returns>The message text</returns>
        /// <exception cref="Evsano.API.Exceptions.SurveyEngine.ErrorMessageNotFoundException"></exception>
        public string GetMessageText(int questionnaireId, MessageCodeType messageCode, string language)
        {
            // Step one is the questionnaire's own text for this code and language.
            IMessageText result =
                this.unitOfWork.LocalizableTexts.OfType<QuestionnaireMessageText>().Where(o =>
                    o.QuestionnaireId == questionnaireId && o.ErrorMessageId == (int)messageCode &&
                    o.Language == language).FirstOrDefault();

            if (result == null)
            {
                // Step two is the default text in the requested language.
                result = this.unitOfWork.DefaultMessageTexts.GetQueryable()
                    .Where(o => o.Language == language && o.ErrorMessageId == (int)messageCode)
                    .FirstOrDefault();
                if (result == null)
                {
                    // Step three is the default text in DEFAULT_LANGUAGE, and the exception below
                    // is raised only when all three steps find nothing.
                    result = this.unitOfWork.DefaultMessageTexts.GetQueryable()
                        .Where(o => o.Language == DEFAULT_LANGUAGE && o.ErrorMessageId == (int)messageCode)
                        .FirstOrDefault();
                    if (result == null)
                    {
                        throw new ErrorMessageNotFoundException(messageCode);
                    }
                }
            }

            return result.Text;
        }

        #endregion
    }
}
