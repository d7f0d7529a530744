/*
 * Pairs a Value string with a CalcOption string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class CalcSearchOptionItem
  {
    public string Value { get; set; }
    public string CalcOption { get; set; }
  }
}
