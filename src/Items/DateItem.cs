/*
 * Pairs a Value string with a DateString label, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class DateItem
  {
    public string Value { get; set; }
    public string DateString { get; set; }
  }
}
