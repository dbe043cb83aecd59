/*
 * Handles theme entities through a shared unit of work: it looks them up, builds new ones and
 * removes theme texts and element properties. Those removals are only queued in the unit of work
 * and are not saved here. Delete works differently: it opens its own unit of work for the client,
 * removes the theme and saves straight away, then drops the theme from the current user's recent
 * templates. CopyLookAndFeelMessages skips the entity layer and runs a stored procedure over a new
 * SQL connection for the given client.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;

namespace Torrira.SAT.BLL.Facades
{
    public class ThemeFacade : EntityFacade<ITheme>, IThemeFacade
    {
        private IEntityBuilder<ITheme> themeBuilder;

        internal ThemeFacade(IUnitOfWork unitOfWork, IEntityBuilder<ITheme> builder)
            : base(unitOfWork, null)
        {
            themeBuilder = builder;
        }

        /// <summary>
        /// Fetches a theme.
        /// </summary>
        /// <param name="id">Theme ID.</param>
        /// <returns></returns>
        public override ITheme GetById(int id)
        {
            return unitOfWork.Themes.FindById(id);
        }

        public override void Delete(ITheme entity)
        {
            // A separate unit of work is created and saved at once, so the theme's removal is
            // committed without waiting for any pending changes in the facade's own unit of work;
            // the theme is looked up again by Id so the removed instance belongs to that new unit
            // of work.
            var unitOfWorkModel = ContextProvider.CreateUnitOfWork(unitOfWork.ClientId, 0, false);
            var theme = unitOfWorkModel.Themes.FindById(entity.Id);
            unitOfWorkModel.Themes.Remove(theme);
            unitOfWorkModel.SaveChanges();
            DataContext.Current.User.DeleteRecentTemplate(entity.Id, false);
        }

        public void ClearThemeTexts(ITheme theme, string language)
        {
            // ToArray takes a snapshot of the matching texts, so removing them and clearing their
            // Theme reference cannot disturb the enumeration.
            foreach (IThemeText text in theme.ThemeTexts
                .Where(t=> t.Language == language)
                .ToArray())
            {
                unitOfWork.LocalizableTexts.Remove(text);
                // Clearing the back-reference detaches the text from the theme, in addition to
                // queuing its removal.
                text.Theme = null;
            }
        }
        /// <summary>
        /// Creates a new theme.
        /// </summary>
        /// <param name="name">Theme name</param>
        /// <param name="createdBy">User/Surveyor ID</param>
        /// <returns></returns>
        public ITheme CreateTheme(string name, int createdBy)
        {
            var theme = themeBuilder.Build();
            theme.Name = name;
            theme.CreatedBy = createdBy;
            // The creation date is stored in UTC rather than local time.
            theme.CreationDate = DateTime.UtcNow;
            return theme;
        }

        public void DeleteElementProperty(IThemeElementProperty _property)
        {
            if (_property != null)
            {
                unitOfWork.ThemeElementProperties.Remove(_property);
                _property.Theme = null;
            }
        }

        public void DeleteDefaultThemeItems(ITheme theme)
        {
            foreach (IThemeText text in theme.ThemeTexts)
                unitOfWork.LocalizableTexts.Remove(text);

            foreach (IThemeElementProperty property in theme.ThemeElementProperties)
                unitOfWork.ThemeElementProperties.Remove(property);

            // Once the removals are queued, both collections are replaced with new empty ones, so
            // the theme no longer refers to the removed items.
            theme.ThemeTexts = new LocalizableTextCollection<ThemeText>();
            theme.ThemeElementProperties = new System.Collections.ObjectModel.Collection<ThemeElementProperty>();
        }


        public void CopyLookAndFeelMessages(int _clientId, int _questionnaireId, string _fromLanguage, string _toLanguage)
        {
            try
            {
                // The connection is opened against the SAT database for the given client id; the
                // using blocks dispose of both the connection and the command.
                using (SqlConnection connection = DataContext.Config.CreateNewConnection(AcuityDbTypes.SAT, _clientId))
                {
                    using (SqlCommand command = new SqlCommand("VX_sp_CopyLookAndFeelMessages", connection))
                    {
                        connection.Open();
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                        command.Parameters.Add(new SqlParameter("@fromLanguage", _fromLanguage));
                        command.Parameters.Add(new SqlParameter("@toLanguage", _toLanguage));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown with throw, which keeps its original
                // stack trace for the caller.
                Logger.Error(exception, null);
                throw;
            }
        }
    }
}
