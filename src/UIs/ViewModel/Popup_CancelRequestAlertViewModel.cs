/*
 * Cancels the payment for one order after the user confirms, then shows the outcome and prints a
 * cancel receipt. CancelCommand shows a loading popup and queues orderCancelAsync on the thread
 * pool. orderCancelAsync sends the order's sequence, approval info, date, amount, retry flag and
 * customer sequence to the payment module through DllHandler. The result is shown by raising
 * PopupOpen on the UI dispatcher: either a retry prompt whose confirm action calls
 * orderCancel(true), or a result popup that carries PopupClose. A success without a retry request
 * goes on to CheckPrint, which prints either a menu-order receipt fetched from the server or a
 * locally built PrintItem.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;
using System;
using System.Windows.Controls;
using EVTELIN.Globalization;
using EVTELIN.Src.Items;
using EVTELIN.UIs.Components.Popup;
using EVTELIN.Src.Comn;
using EVTELIN.Src.ApiObjects.Req;
using System.Threading;
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Printing;

namespace EVTELIN.UIs.ViewModel
{

	// ViewModel for order cancel 
	class Popup_CancelRequestAlertViewModel : ViewModelBase
	{

		#region Variable
		private readonly INavigationService navigationService;

		/// <summary>
		/// The list item that CheckPrint and Print read after the cancel has gone through.
		/// </summary>
		private CancelListItem CurrentItem;

		public string amount { get; set; }
		public string orderDate { get; set; }
		public string orderSeq { get; set; }
		public string orderApprovalInfo { get; set; }
		/// <summary>
		/// Both orderCancel overloads overwrite this before the payment call reads it: "N" for the
		/// first attempt and "Y" for a retry. The value passed to the constructor is therefore
		/// replaced before it is used.
		/// </summary>
		public string isRetryCancel { get; set; }
		public string custSeq { get; set; }

		public event PopupOpenHandler PopupOpen;
		public event Action PopupClose;

		#endregion

		#region ConstructorOverloading
		public Popup_CancelRequestAlertViewModel(CancelListItem item, 
			string isRetryCancel, string orderApprovalInfo,
			PopupOpenHandler popupOpen, Action popupClose)
		{
			PopupOpen += popupOpen;
			PopupClose += popupClose;
			CurrentItem = item;
			this.navigationService = App.Navigation;
			this.orderSeq = item.orderSeq;
			this.amount = item.amount;
			this.orderDate = item.orderDateTime;
			this.orderApprovalInfo = orderApprovalInfo;
			this.isRetryCancel = isRetryCancel;
			this.custSeq = item.custSeq;
		}
		#endregion

		#region Command
		private ICommand cancelCommand;
		public ICommand CancelCommand
		{
			get { return cancelCommand ?? (cancelCommand = new RelayCommand2(orderCancel)); }
		}
		#endregion

		#region Method

		private void orderCancel()
		{
			isRetryCancel = "N";
			UiUtill.showLoadingPopup();
			// Runs on a pool thread, so the UI thread stays free to show the loading popup while
			// the payment module is called.
			System.Threading.ThreadPool.QueueUserWorkItem(orderCancelAsync);
		}

		/// <summary>
		/// The isRetry argument is not read. Calling this overload is what marks the request as a
		/// retry.
		/// </summary>
		private void orderCancel(bool isRetry)
		{
			isRetryCancel = "Y";
			UiUtill.showLoadingPopup();
			System.Threading.ThreadPool.QueueUserWorkItem(orderCancelAsync);
		}

		public void orderCancelAsync(object args)
		{
			try
			{

				Int32 ret = 0;
				String resultMsg;
				String cause;

				// 결제모듈
				ret = DllHandler.Instance.SendPayCancelData(orderSeq, orderApprovalInfo, orderDate, amount, isRetryCancel, custSeq,
																out string isRetryMsg, out string isGuide, out string isClerk, out cause, out string resultCode, out resultMsg);
				// A zero return means the payment module accepted the call. Within that case,
				// isRetryMsg "Y" asks the user to try the cancel again instead of reporting
				// success.
				if (ret == 0)
				{
					if ("Y".Equals(isRetryMsg))
					{
						// This code runs on a pool thread, and popups are UI elements, so they are
						// created through the WPF dispatcher on the UI thread.
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
						new Action(() =>	{ PopupOpen.Invoke(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, Message.MESSAGE_CANCEL_RETRY, () => orderCancel(true))); }));
					}
					else
					{
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
						new Action(() => { PopupOpen.Invoke(new Popup_CommonTitle(Message.MESSAGE_ORDER_CANCELED, PopupClose)); }));
						// Dispatcher.Invoke is synchronous, so printing starts only after the
						// result popup has been raised, and it still runs on the pool thread.
						CheckPrint(); // Print
					}
				}
				else
				{
					Util.consoleLog("RESULTCODE ::: " + resultCode);
					// Only this result code gets a retry prompt built from the module's message
					// and cause. Every other non-zero return shows that message with just a close
					// action.
					if ("0102092".Equals(resultCode))
					{
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
						new Action(() => 
								{ PopupOpen.Invoke(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, resultMsg + Util.parseCauseMsg(cause), () => orderCancel(true))); }));
					}
					else
					{
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
						new Action(() => 
								{ PopupOpen.Invoke(new Popup_CommonTitle(resultMsg + Util.parseCauseMsg(cause), PopupClose)); }));
					}
				}
			}
			catch (Exception ex)
			{
				// The failure is reported and the loading popup is closed before the generic error
				// popup is raised on the UI thread.
				App.fnExceptionSendSentry(ex);
				UiUtill.closeLoadingPopup();
				System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
				new Action(() => { PopupOpen.Invoke(new Popup_CommonTitle(Message.CAPTION_ERROR_COMMON, PopupClose)); }));
			}
		}
		#endregion

		#region Property
		private string _ResultMsg;
		public string ResultMsg
		{
			get { return _ResultMsg; }
			set { _ResultMsg = value; OnPropertyChanged("ResultMsg"); }
		}

		private string _ResultCode;
		public string ResultCode
		{
			get { return _ResultCode; }
			set { _ResultCode = value; OnPropertyChanged("ResultCode"); }
		}
		#endregion

		/// <summary>
		/// 출력
		/// </summary>
		private void CheckPrint()
		{
			// An entryChannel that is set and is not "000" gets its receipt from the server's
			// menu-order data. Null, empty or "000" falls through to the locally built receipt in
			// Print.
			if (!string.IsNullOrEmpty(CurrentItem.entryChannel))
			{
				if (!CurrentItem.entryChannel.Equals("000"))
				{
					GetMenuOrder_Req req = new GetMenuOrder_Req() { fixedCode = Util.PosInfo.FixedCode, orderSeq = CurrentItem.orderSeq };

					APICaller.SendCallAsync<GetMenuOrder_Res>(APIName.API_GET_MENUORDERINFO, req, res =>
					{

						if (res.menuOrder != null)
						{
							// The payment list is attached to the order because PrintCancelReceipt
							// receives only the order object.
							res.menuOrder.paymentInfoList = res.paymentInfoList;

							System.Threading.ThreadPool.QueueUserWorkItem(dd =>
							{
								Util.printManager.PrintCancelReceipt(res.menuOrder);
							});
							
						} 
					});
					// Returning here keeps the local receipt from Print from being printed as
					// well.
					return;
				}
			}

			Print(); // Print
		}

		private void Print()
		{
			// Example: amount "11,000" gives amount 11000, amount_m -11000, tax 11000 / 11 = 1000
			// (integer division) and totalTax 10000. saveAmt, useAmt and payReqAmt are negated by
			// prefixing "-" without comma removal, and any value that fails to parse becomes 0.
			int.TryParse(Util.removeComma(CurrentItem.amount), out int amount);
			int.TryParse(Util.removeComma("-" + CurrentItem.amount), out int amount_m);
			int.TryParse("-" + CurrentItem.saveAmt, out int saveAmt);
			int.TryParse("-" + CurrentItem.useAmt, out int useAmt);
			int.TryParse("-" + CurrentItem.payReqAmt, out int actualPaymentAmount);
			int tax = amount / 11;

			// prtType is POINT for membership type "P", STAMP for "S", and 0 otherwise. savePoint
			// and saveStamp both receive the same negated save amount.
			var print = new PrintItem()
			{
				totalTax = amount - tax, // 과세
				tax = tax, // REQ_AMT / 11
				amount = amount_m,
				installment = Util.getInstallmentCaptionString(CurrentItem.installment),
				otc = "",
				fixedCode = Util.PosInfo.FixedCode,
				aff_name = Util.PosInfo.affName,
				aff_tel = Util.PosInfo.affTelNo,
				aff_own_name = Util.PosInfo.affOwName,
				aff_addr = Util.PosInfo.affAddr,
				payDate = orderDate,
				cardsaName = CurrentItem.finName,
				cardsaNo = CurrentItem.finCd,
				prtType = "P".Equals(Util.PosInfo.MmbsType) ? (int)MmbsType.POINT : "S".Equals(Util.PosInfo.MmbsType) ? (int)MmbsType.STAMP : 0,
				BizNo = Util.PosInfo.Bizno,
				savePoint = saveAmt,
				saveStamp = saveAmt,
				usePoint = useAmt,
				ownPoint = 0,
				ownStamp = 0,
				orderSeq = CurrentItem.orderSeq,
				showHoldAmt = false,
				actuaPaymentAmount = actualPaymentAmount
			};

			Util.printManager.PrintData(print);
		}

	}
}
