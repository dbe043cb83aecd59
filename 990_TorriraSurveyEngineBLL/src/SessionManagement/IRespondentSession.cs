/*
 * State of one respondent's survey session: the respondent and survey identity, strata, the pages
 * shown, per-block matrix positions with modified tracking, CATI mode and tokens, device, panel,
 * time offset, page errors and the session lifecycle state. Invalidate, Clear and
 * ForceRespondentReload reset parts of it.
 */
using Evsano.API;
using Evsano.API.SurveyEngine;
using System;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
	public interface IRespondentSession
	{
		RespondentSessionInfo Information { get; }

		int RespondentId { get; }

		bool Inactive { get; }

		ISurveyRespondent Respondent { get; set; }

		int SurveyId { get; set; }

		int ClientId { get; set; }

		int Version { get; set; }

		int SequenceProgressionPosition { get; set; }

		IRespondentStrata Strata { get; set; }

		bool PanelistVersionCreated { get; set; }

		RespondentPages DisplayedPages { get; set; }

		IEnumerable<int> GetModifiedBlockMatrix();

		void SetBlockMatrixAsUnmodified(int _blockId);

		int GetBlockMatrix(int _blockId);
		void SetBlockMatrix(int _blockId, int _matrix);

		string SessionCATIRequestToken { get; set; }

		bool IsCATIMode { get; set; }
		string SessionCreationUniqueIdentifier { get; set; }

		int InvitationId { get; set; }

		DateTime DataValidationDate { get; set; }

		RespondentSessionState State { get; set; }

		void Invalidate();
		void Clear(bool respondentInformationOnly);

		void ForceRespondentReload();

		Device Device { get; }

		void SetDevice(Device device);

		int PanelId { get; set; }

		int RespondentDateTimeOffset { get; set; }

		int? NavigateToBlockWithQuestionId { get; set; }

		Torrira.SurveyEngine.API.SurveyEngine.VariableErrorMessageCollection PageErrors { get; set; }

		string AntiForgeryToken { get; set; }
	}

	/// <summary>
	/// Stored as a byte; NotInitialized is the default value (0) of a new field.
	/// </summary>
	public enum RespondentSessionState : byte
	{
		NotInitialized,
		Initializing,
		Initialized,
		Imported,
		ToBeClosed
	}
}
