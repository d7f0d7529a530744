/*
 * A bindable merchant row whose selection flag and Merchant aliases raise change notifications
 * through ViewModelBase.
 */
namespace EVTELIN.Src.Items
{
  public class MerchantItem : UIs.Comn.ViewModelBase
  {
    private bool _IsSelected = false;

    public long id { get; set; }
    public string name { get; set; }
    public string address { get; set; }

    public bool IsSelected
    {
      get
      {
        return _IsSelected;
      }
      set
      {
        _IsSelected = value;
        OnPropertyChanged("IsSelected");
      }
    }

    /// <summary>
    /// Wraps name, so assigning name directly changes this value without notifying bindings.
    /// </summary>
    public string MerchantName { get { return name; } set { name = value; OnPropertyChanged("MerchantName"); } }
    public string MerchantAddr { get { return address; } set { address = value; OnPropertyChanged("MerchantAddr"); } }
  }
}
