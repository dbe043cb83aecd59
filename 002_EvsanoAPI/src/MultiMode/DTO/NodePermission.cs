/*
 * Holds one permission node with a parent link and level, plus two derived values: a localized
 * label and a sort position taken from ActionType.
 */
namespace Evsano.API.MultiMode.DTO
{
  public class NodePermission
  {
    public int ActionId { get; set; }
    public string Action { get; set; }
    public int ActionTypeId { get; set; }
    public string ActionType { get; set; }
    public int Level { get; set; }
    public int? ParentId { get; set; }

    public string Label
    {
      get
      {
        // For "$UNLOCK" the resource key is ActionType instead of Action. A blank Action gives an
        // empty label, and a key with no resource gives null.
        if (Action == "$UNLOCK")
          return Resources.MultiMode.ResourceManager.GetString(ActionType);
        if (!string.IsNullOrWhiteSpace(Action))
          return Resources.MultiMode.ResourceManager.GetString(Action);

        return string.Empty;
      }
    }

    public int Permission { get; set; }
    public int ActionTypePosition
    {
      get
      {
        // INTERVIEWER_ASSIGNMENT gives -1, any ActionType ending in "_CTNR" gives 0, and every
        // other value gives 1. A null ActionType throws at EndsWith.
        if (ActionType == "INTERVIEWER_ASSIGNMENT")
          return -1;

        return ActionType.EndsWith("_CTNR") ? 0 : 1;
      }
    }
  }
}
