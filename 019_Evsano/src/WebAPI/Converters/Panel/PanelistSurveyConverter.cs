/*
 * Maps panelist survey records from the panel layer to the web API model, copying scalar fields as
 * they are and rebuilding custom properties as web API survey properties. The sequence overload
 * reuses the single-item mapping.
 */
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition.Panel.Panelist;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistSurveyConverter
	{
		public static PanelistSurvey Convert(PanelistSurveyDTO panelistSurvey)
		{
			// Custom properties become new objects built from name and value, so edits to the
			// result's properties do not touch the DTO's property objects.
			return new PanelistSurvey
			{
				Active = panelistSurvey.Active,
				CustomProperties = panelistSurvey.CustomProperties.Select(c => new API.WebAPI.Definition.Survey.SurveyCustomProperty { Name = c.Name, Value = c.Value }).ToArray(),
				Description = panelistSurvey.Description,
				LastAccess = panelistSurvey.LastAccess,
				LastDispositionCode = panelistSurvey.LastDispositionCode,
				LastModification = panelistSurvey.LastModification,
				Name = panelistSurvey.Name,
				PanelistId = panelistSurvey.PanelistId,
				Points = panelistSurvey.Points,
				RespondentIsActive = panelistSurvey.RespondentIsActive,
				SurveyId = panelistSurvey.SurveyId,
				Title = panelistSurvey.Title,
				Version = panelistSurvey.Version
			};
		}

		public static IEnumerable<PanelistSurvey> Convert(IEnumerable<PanelistSurveyDTO> panelistSurveys)
		{
			// Deferred like any Select: conversion happens on enumeration and repeats each time.
			return panelistSurveys.Select(panelistSurvey => Convert(panelistSurvey));
		}
	}
}
