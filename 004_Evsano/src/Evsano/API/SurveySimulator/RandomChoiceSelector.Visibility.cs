using Evsano.API.Entities;

namespace Evsano.API.SurveySimulator
{
    public partial class RandomChoiceSelector
    {
        /// <summary>
        /// A choice marked not visible is never picked by the simulation.
        /// </summary>
        private static bool IsChoiceVisible(IChoice choice)
        {
            return choice.Visible;
        }
    }
}
