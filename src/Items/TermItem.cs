using EVTELIN.UIs.Comn;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.Src.Items
{
  /// <summary>
  /// 약관에 대한 클래스
  /// </summary>
  /// <date>2022/07/12</date>
  public class TermItem : UIs.Comn.ViewModelBase
  {
    private bool _IsChecked;
    public Action<object> ShowMore;
    public Action OnChecked;
    ICommand _ShowMoreCommand = null;

    /// <summary>
    /// 약관 코드
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// 약관 명
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 약관명 - 반환용
    /// </summary>
    public string TermsTitle
    {
      get
      {
        return title;
      }
    }

    public int seq { get; set; }

    /// <summary>
    /// 약관 번호
    /// </summary>
    public int sorting { get; set; }

    /// <summary>
    /// 약관 주소
    /// </summary>
    public string link { get; set; }

    /// <summary>
    /// 필수여부
    /// </summary>
    public bool mandatory { get; set; }

    /// <summary>
    /// 동의여부
    /// </summary>
    public bool agreed { get; set; }

    /// <summary>
    /// 필수 여부 - 반환용
    /// </summary>
    public bool IsEssential
    {
      get
      {
        return mandatory;
      }
    }

    /// <summary>
    /// 강제 선택 시 처리하는 메서드
    /// </summary>
    /// <param name="isChecked">강제 선택 여부</param>
    /// <date>2022/07/18</date>
    public void ForceChecked(bool isChecked)
    {
      _IsChecked = isChecked;
      OnPropertyChanged("IsChecked");
    }

    /// <summary>
    /// 약관 선택 여부 (화면 바인딩에 사용)
    /// </summary>
    public bool IsChecked
    {
      get
      {
        return _IsChecked;
      }
      // Every set runs OnChecked, even when the value is unchanged, and it runs before the view is
      // notified.
      set
      {
        _IsChecked = value;

        OnChecked?.Invoke();

        OnPropertyChanged("IsChecked");
      }
    }
    
    /// <summary>
    /// 약관 자세히 보기 버튼 클릭
    /// </summary>
    public ICommand ShowMoreCommand
    {
      // The command is created once with the ShowMore action present at first read.
      get { return _ShowMoreCommand ?? (_ShowMoreCommand = new RelayCommand(ShowMore)); }
    }
  }
}
