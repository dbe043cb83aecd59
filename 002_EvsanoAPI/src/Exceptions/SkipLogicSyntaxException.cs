using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// A skip logic failed validation: the validation's own message, with the name of the entity that
    /// owns the logic and the kind of logic, so the editor can say where the invalid logic is.
    /// </summary>
    public class SkipLogicSyntaxException : TorriraTranslatableException
    {
        public string ParentEntityName { get; set; }
        public Type SkipType { get; set; }
        public bool IsGridLogic { get; set; }

        public SkipLogicSyntaxException(string errorMessage, string parentEntityName, Type skipType, bool isGridLogic)
            : base(errorMessage)
        {
            ParentEntityName = parentEntityName;
            SkipType = skipType;
            IsGridLogic = isGridLogic;
        }
    }
}
