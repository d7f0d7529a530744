namespace EVTELIN.Src.Items
{
  /// <summary>
  /// Date option with a value, a type code and a display string.
  /// </summary>
  public class DateTypeItem
  {
    public string Value { get; set; }
    public string DateType { get; set; }
    public string DateTypeString { get; set; }
  }
}
