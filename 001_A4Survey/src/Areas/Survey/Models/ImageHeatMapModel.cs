using Evsano.API.DTO.ImageHeatMap;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The image heat map results page of a survey (Survey ImageHeatMapController): whether the survey was activated,
    /// the user's dashboard rights, the user's dashboard configuration and the results language. Written from its
    /// caller (no view of the page is in the repository).
    /// </summary>
    public class ImageHeatMapModel
    {
        public int SurveyId { get; set; }

        public bool SurveyIsActivated { get; set; }

        public bool CanCreateDashboard { get; set; }

        public bool CanViewDashboard { get; set; }

        public bool CanModifyStatus { get; set; }

        public ImageHeatMapDashboardConfiguration ImageHeatMapDashboardQuestionConfig { get; set; }

        public string Language { get; set; }
    }

    /// <summary>
    /// What the image heat map controller hands the heat map script (ImageHeatMap_Python_Script), serialized to JSON:
    /// the clicked points and the image file, and the folder the script writes its output image to. Written from its
    /// caller.
    /// </summary>
    public class HeatMapJson
    {
        public int[] X { get; set; }

        public int[] Y { get; set; }

        public string FilePath { get; set; }

        public string TempPath { get; set; }
    }
}
