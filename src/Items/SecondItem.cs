/*
 * Pairs a SecondString label with a Value string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class SecondItem
  {
    public string SecondString { get; set; }
    public string Value { get; set; }
  }
}
