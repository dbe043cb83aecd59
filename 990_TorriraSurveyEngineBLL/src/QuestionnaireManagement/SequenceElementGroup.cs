using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    /// <summary>
    /// A group of sequence elements (blocks, or the questions and page breaks of a block) kept in
    /// insertion order. When the group carries a randomization, its elements are shuffled as a
    /// whole before each one is walked, so a nested group moves with its contents.
    /// </summary>
    public class SequenceElementGroup : SequenceElement
    {
        protected readonly List<SequenceElement> elements = new List<SequenceElement>();

        public SequenceRandomization Randomization { get; set; }

        public IEnumerable<SequenceElement> Elements
        {
            get { return elements; }
        }

        public void AddElement(SequenceElement element)
        {
            elements.Add(element);
        }

        public override IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer)
        {
            IEnumerable<SequenceElement> ordered = _randomizer != null ? _randomizer.Randomize(Randomization, elements) : elements;
            foreach (SequenceElement element in ordered)
            {
                foreach (SequenceElement item in element.GetElements(_randomizer))
                {
                    yield return item;
                }
            }
        }
    }
}
