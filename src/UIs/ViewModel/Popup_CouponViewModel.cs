/*
 * Backs a popup for choosing how many of one coupon to use. The count starts at 0, and the plus
 * and minus commands keep it between 0 and the maximum given at construction. UseCouponCommand
 * passes true and the chosen count to the close handler.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;



namespace EVTELIN.UIs.ViewModel
{
	class Popup_CouponViewModel : ViewModelBase
	{
		private PopupCloseHandler2 PopupClose;

		public Popup_CouponViewModel(PopupCloseHandler2 popupClose, string couponName, int maxCount)
		{
			PopupClose += popupClose;
			UsableCouponCnt = maxCount;
			CouponName = couponName;
		}
		
		private string _CouponName;
		public string CouponName
		{
			get => _CouponName;
			set
			{
				_CouponName = value;
				OnPropertyChanged("CouponName");
			}
		}

		private int _UsableCouponCnt;
		public int UsableCouponCnt
		{
			get => _UsableCouponCnt;
			set
			{
				_UsableCouponCnt = value;
				OnPropertyChanged("UsableCouponCnt");
			}
		}

		private int _CouponToUseCnt = 0;
		public int CouponToUseCnt
		{
			get => _CouponToUseCnt;
			set 
			{
				_CouponToUseCnt = value;
				OnPropertyChanged("CouponToUseCnt");
			}
		}



		private ICommand useCouponCommand;
		public ICommand UseCouponCommand
		{
			get { return useCouponCommand ?? (useCouponCommand = new RelayCommand2(useCoupon)); }
		}

		private ICommand _MinusBtnCommand;
		public ICommand MinusBtnCommand
		{
			get { return _MinusBtnCommand ?? (_MinusBtnCommand = new RelayCommand2(minus)); }
		}

		private ICommand _PlusBtnCommand;
		public ICommand PlusBtnCommand
		{
			get { return _PlusBtnCommand ?? (_PlusBtnCommand = new RelayCommand2(plus)); }
		}

		private void minus()
		{
			if(CouponToUseCnt != 0)
			{
				CouponToUseCnt--;
			}
		}
		/// <summary>
		/// Example: with maxCount 3, three presses of plus give 3 and a fourth leaves it at 3.
		/// Pressing minus at 0 leaves it at 0.
		/// </summary>
		private void plus()
		{
			if(CouponToUseCnt < UsableCouponCnt)
			{
				CouponToUseCnt++;
			}
		}

		/// <summary>
		/// Sends the count as it stands, which may be 0 if plus was never pressed.
		/// </summary>
		public void useCoupon()
		{
			PopupClose?.Invoke(true, CouponToUseCnt);
		}
	}
}
