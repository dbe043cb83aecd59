namespace Evsano.API.Entities
{
    /// <summary>The skip logic that decides whether a question is asked.</summary>
    public interface IQuestionAskLogic : ISkipLogic
    {
    }

    /// <summary>The skip logic that decides where the survey goes after a question.</summary>
    public interface ISkipQuestionLogic : ISkipLogic
    {
    }

    /// <summary>The skip logic of a block.</summary>
    public interface IBlockSkipLogic : ISkipLogic
    {
    }

    /// <summary>A page break between the items of a block.</summary>
    public interface IPageBreak : IBlockItem
    {
    }
}
