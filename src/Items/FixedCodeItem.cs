/*
 * Pairs a Value string with a fixedCode string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class FixedCodeItem
  {
    public string Value { get; set; }
    public string fixedCode { get; set; }
  }
}
