/*
 * Pairs a CountString label with a Value string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class CountItem
  {
    public string CountString { get; set; }
    public string Value { get; set; }
  }
}
