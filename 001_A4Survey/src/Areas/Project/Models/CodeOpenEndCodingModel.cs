/*
 * Holds the codes and recodes of one open-ended question, with the page's create and delete
 * permissions. A template method builds blank code rows. CodeTextDTO keeps its ObjectState as a
 * byte so it can travel between client and server.
 */
using System.Collections.Generic;
using A4Survey.Areas.Project.Models;
using Evsano.API.Enums;

namespace A4Survey.Areas.Project.Models
{
public class CodeOpenEndCodingModel
{
    /// <summary>
    /// Returns a row marked New and NewlyCreated that takes this page's CodeWidth; its other fields
    /// keep their defaults.
    /// </summary>
    public CodeTextDTO GetCodeTextModelEmptyTemplate()
    {
        return new CodeTextDTO
        {
            ObjectState = ObjectState.New,
            NewlyCreated = true,
            CodeWidth = CodeWidth,
      };
    }
    public List<CodeTextDTO> ListCode { get; set; }
    public List<RecodeTextDTO> ListRecode { get; set; }
    public int TotalCode { get; set; }
    public int ProjectId { get; set; }
    public string QuestionName { get; set; }
    public string CodeSelected { get; set; }
    public int CodeWidth { get; set; }
    public bool CanCreate { get; set; }
    public bool CanDelete { get; set; }

}

public class CodeTextDTO
{
    public CodeTextDTO()
    {
        // Rows start as not newly created, so only rows from the template carry the flag.
        NewlyCreated = false;
    }
    public bool NewlyCreated { get; set; }
    public bool CanBeDeleted { get; set; }
    public int idx { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }

    public byte State { get; set; }

    /// <summary>
    /// Reads and writes State, casting between byte and enum, so both always agree.
    /// </summary>
    public ObjectState ObjectState
    {
        get { return (ObjectState)State; }
        set { State = (byte)value; }
    }

    public int CodeWidth { get; set; }
}

public class RecodeTextDTO
{
    public RecodeTextDTO()
    {
    }
    public string Code { get; set; }
    public string Name { get; set; }

    public int ToApply { get; set; }
}
}
