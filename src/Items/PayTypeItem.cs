/*
 * A bindable payment-type row with code, name, description, url and count. It has a selection flag
 * that raises notifications and a lazily built command that runs the ShowInfo callback.
 */
using EVTELIN.UIs.Comn;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.Src.Items
{
  /// <summary>
  /// 결제 수단 항목 클래스
  /// </summary>
  /// <date>2022/06/25</date>
  public class PayTypeItem : UIs.Comn.ViewModelBase
  {
    private bool _IsSelected = false;
    public Action<object> ShowInfo;
    ICommand _ShowInfoCommand = null;

    public string code { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public string url { get; set; }
    public int count { get; set; }

    public string PayTypeCount
    {
      get
      {
        return count.ToString();
      }
    }    

    public ICommand ShowInfoCommand
    {
      // The command is built on first read from ShowInfo's value at that moment, so ShowInfo must
      // be assigned before then. Later assignments do not reach the cached command.
      get { return _ShowInfoCommand ?? (_ShowInfoCommand = new RelayCommand(ShowInfo)); }
    }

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
  }
}
