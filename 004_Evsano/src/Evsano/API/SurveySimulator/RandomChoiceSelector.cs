using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.SurveySimulator
{
    public partial class RandomChoiceSelector
    {
        private IControlDataProvider provider;
        private IVariable variable;
        private IChoice[] choices;
        private List<ChoiceProbability> probabilities;
        /// <summary>
        /// One shared generator for all instances. Every use goes through randomLockObj, because
        /// Random is not thread-safe.
        /// </summary>
        readonly static Random random = new Random();
        static object randomLockObj = new object();

        public RandomChoiceSelector(IControlDataProvider provider, IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            this.provider = provider;
            this.variable = variable;
            // A list id selects by id. Otherwise the variable overload runs, which gives an empty
            // array when there is no list.
            this.choices = (variable.ChoiceListId != null) ? provider.GetChoices((int)variable.ChoiceListId).ToArray() : provider.GetChoices(variable).ToArray();

            // keep only concrete choices
            this.choices = choices.Where(c => !string.IsNullOrEmpty(c.Value)).ToArray();

            // remove hidden choices
            choices = ExcludeHiddenChoices(choices);

            // create probabilities lists
            this.probabilities = GetChoiceProbabilitiesList(choices, choiceProbabilities);
        }

        private IChoice[] ExcludeHiddenChoices(IChoice[] choices)
        {
            return choices.Where(IsChoiceVisible).ToArray();
        }

        private List<ChoiceProbability> GetChoiceProbabilitiesList(IEnumerable<IChoice> choices, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            List<ChoiceProbability> probabilities = null;
            if (choiceProbabilities != null)
            {
                probabilities = choiceProbabilities.ToList();
                // remove all elements with percentage == 0%
                probabilities.RemoveAll(o => o.Percentage == 0);
            }

            // if we get an empty probabilities list
            if (probabilities == null || probabilities.Count == 0 )
            {
                // create default probabilities list with equal probabilities
                probabilities = new List<ChoiceProbability>();
                // Equal shares, e.g. 4 choices each get 25.0. With no choices the list stays
                // empty, so no division happens.
                int count = choices.Count();
                foreach (IChoice choice in choices)
                {
                    probabilities.Add(new ChoiceProbability(choice.Id, 100.0 / count));
                }
            }
            
            // if there is only 1 value available, force percentage to 100
            if ( probabilities.Count == 1 )
            {
                // A single remaining entry always wins, whatever percentage was configured.
                probabilities[0] = new ChoiceProbability(probabilities[0].ChoiceId, 100);
            }
            
            return probabilities;
        }       

        /// <summary>
        /// Generates a random answer for default "auto generated answer" simulation method.
        /// </summary>
        /// <returns>An Answer object containing randomly generated answer(s).</returns>
        public Answer GetRandomAnswerByProbabilities()
        {
            Answer answer = AnswerFactory.CreateEmptyAnswer(variable, provider.CurrentMatrix);

            // get minimum and maximum number of choices to select
            int minAnswers = provider.GetSetting<int?>("MinRequiredAnswers") ?? 1;
            // The +1 makes the bound exclusive for Random.Next, e.g. min 1 and max 3 pick 1, 2 or
            // 3.
            int maxAnswers = (provider.GetSetting<int?>("MaxAllowedAnswers") ?? variable.MaxMention) + 1; 

            // get number of choices to select
            if (minAnswers < maxAnswers)
            {
                // Seeded with the respondent id, so the same respondent always gets the same
                // count. This needs CurrentRespondent to be set.
                maxAnswers = new Random(provider.CurrentRespondent.Id).Next(minAnswers, maxAnswers);
            }
            else
            {
                maxAnswers = minAnswers;
            }
            
            // if maxAnswers is greater then the number of available choices, simply select all of them in mutually exclusive fashion  
            if (maxAnswers > this.choices.Length)
            {
                // Reached when more answers are wanted than there are choices. An exclusive
                // choice, if any, becomes the only mention.
                SelectAllChoicesForAnswer(answer, choices);
            }
            else
            {
                // select number of random choices according to predefined probabilities
                SelectChoiceByProbabilitiesForAnswer(answer, choices, maxAnswers);
            }

            return answer;
        }

        /// <summary>
        /// Selects all choices for an answer.
        /// </summary>
        /// <param name="answer">An answer we manipulate. It contains "Simulated" mentions with selected values</param>
        /// <param name="choices">Choices we find the mentions in. </param>
        private void SelectAllChoicesForAnswer(Answer answer, IChoice[] choices)
        {            
            // if we can answer multiple answers, we should exclude 
            // exclusive choice from selection set
            IChoice exclusiveChoice = choices.FirstOrDefault(choice => choice.Exclusive);
            if (exclusiveChoice != null)
            {               
                answer.AddSimulatedMention(exclusiveChoice);
            }
            else
            {
                // select all possibles answers
                foreach (IChoice choice in choices)
                {
                    answer.AddSimulatedMention(choice);
                }
            }
        }

        /// <summary>
        /// Selects n (numberOfSimulatedChoices) number of choices fron given choices set in the answer using predefined probabilities
        /// </summary>
        /// <param name="answer">An answer we manipulate. Contains "Simulated" mentions with selected values</param>
        /// <param name="choices">Choices with given probabilities</param>
        /// <param name="numberOfSimulatedChoices">Number of choices to select</param>
        private void SelectChoiceByProbabilitiesForAnswer( Answer answer, IChoice[] choices, int numberOfSimulatedChoices )
        {
            IChoice nextChoice;
            do
            {    
                // Every draw removes its entry from probabilities, so the loop ends once the list
                // is used up, even below the target count.
                nextChoice = GetRandomChoiceByProbabilities();
                
                // do not add the same mention twice
                if (nextChoice != null && !answer.Mentions.HasMentionValue(nextChoice.Value))
                {
                    if (nextChoice.Exclusive)  
                    {
                        // if the next choice is a mutually exclusive choice (such as none of the above)
                        // remove all previous choices
                        answer.ClearMentions();                        
                        answer.AddSimulatedMention(nextChoice);
                        break;
                    }
                    else
                    {
                         answer.AddSimulatedMention(nextChoice);
                    }
                }
            }
            while (nextChoice != null && answer.Mentions.Count < numberOfSimulatedChoices);
        }

        /// <summary>
        /// Return a random choice according to the defined probability
        /// </summary>
        public IChoice GetRandomChoiceByProbabilities()
        {
            IChoice result = null;

            if (choices != null && choices.Count() > 0)
            {
                while (probabilities.Count > 0 && result == null)
                {
                    result = GetNextRandomChoiceByProbilities();
                }
            }

            return result;
        }

        private int GetRandomNumber()
        {
            lock (randomLockObj)
            {
                // The value falls in 0–99 and is compared with cumulative percentages. Entries
                // that sum below 100 leave gaps that produce null, and the caller then retries.
                int randomNumber = random.Next(0, 100);
                return randomNumber;
            }
        }

        private IChoice GetNextRandomChoiceByProbilities()
        {
            IChoice result = null;

            int randomNumber = GetRandomNumber();
            double probability = 0.0;
            foreach (ChoiceProbability pidEntity in probabilities)
            {
                // Cumulative bands, e.g. percentages 30 and 70 make 0–29 select the first entry
                // and 30–99 the second.
                if (randomNumber < (probability + pidEntity.Percentage))
                {
                    result = choices.FirstOrDefault(o => o.Id == pidEntity.ChoiceId);
                    // The picked entry is removed even when its choice id matches no choice. This
                    // happens before the foreach moves on, so the enumerator is never advanced
                    // after the change.
                    probabilities.Remove(pidEntity);
                    if (result == null)
                    {
                        return null;
                    }
                    else
                    {
                        return result;
                    }
                }
                else
                {
                    probability = probability + pidEntity.Percentage;
                }
            }

            return null;
        }
    }
}
