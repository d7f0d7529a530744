/*
 * Pairs a posSeq string with a fixedCode string, with no logic.
 */
namespace EVTELIN.Src.Items
{
  public class PosMappingItem
  {
    public string posSeq { get; set; }
    public string fixedCode { get; set; }
  }
}
