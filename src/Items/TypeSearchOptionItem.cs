/*
 * Pairs a Value string with a TypeOption string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class TypeSearchOptionItem
  {
    public string Value { get; set; }
    public string TypeOption { get; set; }
  }
}
