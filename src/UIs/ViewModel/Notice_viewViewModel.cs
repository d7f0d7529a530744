/*
 * Drives a notice screen that switches between a paged list of notices and the detail of one
 * notice. Both constructors load page 1 from the notice-list API. The second constructor also
 * subscribes to the caller's tab-refresh delegate, so selecting the notice tab reloads from page
 * 1. ShowMoreCommand requests the next page and appends it to the list. CellClickCommand uses
 * DataIndex to pick a row, fetches that notice's detail and hides the list, and BackToListCommand
 * shows the list again. The page field is shared by the load, refresh and show-more paths, so each
 * of them affects which page the next request asks for.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;

namespace EVTELIN.UIs.ViewModel
{
	public class Notice_viewViewModel : ViewModelBase
	{
		public event PopupOpenHandler PopupOpen;

		/// <summary>
		/// Last page loaded from the server, counted from 1; a successful showMore raises it and a
		/// tab refresh resets it.
		/// </summary>
		private int page = 1;

		/// <summary>
		/// Set from the response's isNextPage flag, and true only when that flag equals "Y"
		/// exactly.
		/// </summary>
		private bool _hasNextPage = false;
		public bool HasNextPage
		{
			get => _hasNextPage;
			set
			{
				_hasNextPage = value;
				OnPropertyChanged("HasNextPage");
			}
		}

		private List<NoticeItem> _NoticeList;
		public List<NoticeItem> NoticeList
		{
			get => _NoticeList;
			set
			{
				_NoticeList = value;
				OnPropertyChanged("NoticeList");
			}
		}

		/// <summary>
		/// Position in NoticeList of the selected row. dataSelected reads it without a range check,
		/// so it must point at an existing item when the cell command runs.
		/// </summary>
		private int _DataIndex;
		public int DataIndex
		{
			get => _DataIndex;
			set
			{
				_DataIndex = value;
				OnPropertyChanged("DataIndex");
			}
		}

		private bool _NoticeListVisible = true;
		/// <summary>
		/// Setting this also sets NoticeDtVisible to the opposite value, so changes made through
		/// this property keep the list panel and the detail panel opposite.
		/// </summary>
		public bool NoticeListVisible
		{
			get => _NoticeListVisible;
			set
			{
				_NoticeListVisible = value;
				NoticeDtVisible = !value;
				OnPropertyChanged("NoticeListVisible");
			}
		}

		private bool _NoticeDtVisible = false;
		public bool NoticeDtVisible
		{
			get => _NoticeDtVisible;
			set
			{
				_NoticeDtVisible = value;
				OnPropertyChanged("NoticeDtVisible");
			}
		}

		private UserControl _NoticeDtControl;
		public UserControl NoticeDtControl
		{
			get => _NoticeDtControl;
			set
			{
				_NoticeDtControl = value;
				OnPropertyChanged("NoticeDtControl");
			}
		}

		public Notice_viewViewModel()
		{
			getNoticeList();
		}

		/// <summary>
		/// tbh is passed by ref because delegates are immutable and += assigns a new delegate to
		/// the variable. Without ref, reFreshNotice would be added to a local copy, and the
		/// caller's tab-change calls would never reach it.
		/// </summary>
		public Notice_viewViewModel(ref TabRefreshHandler tbh, PopupOpenHandler popupOpen)
		{
			tbh += reFreshNotice;
			getNoticeList();

			PopupOpen += popupOpen;
		}

		/// <summary>
		/// Requests whatever page is in page (1 right after construction) and replaces the whole
		/// list with the result.
		/// </summary>
		private void getNoticeList()
		{
			Notice_Req req = new Notice_Req() { pageNo = page.ToString() };
			APICaller.SendCallAsync<Notice_Res>(APIName.API_GET_NOTICELIST, req, res =>
			{
				if (APICaller.isSuccess(res.resultCode))
				{
					if (res != null)
					{
						HasNextPage = "Y".Equals(res.isNextPage);
						NoticeList = res.noticeList;
					}
				}
			});
		}

		private void reFreshNotice(int tabIndex)
		{
			// Refreshes for other tabs are ignored. For the notice tab, page is reset to 1, so the
			// next showMore asks for page 2 again.
			if (tabIndex != (int)TABINDEX.NOTICE_TAB) return;
			page = 1;
			Notice_Req req = new Notice_Req() { pageNo = page.ToString() };
			APICaller.SendCallAsync<Notice_Res>(APIName.API_GET_NOTICELIST, req, res =>
			{
				if (APICaller.isSuccess(res.resultCode))
				{
					HasNextPage = "Y".Equals(res.isNextPage);
					NoticeList = res.noticeList;

				}
			});
		}

		#region CellClick
		private ICommand _CellClickCommand;
		public ICommand CellClickCommand
		{
			get { return _CellClickCommand ?? (_CellClickCommand = new RelayCommand2(dataSelected)); }
		}

		private void dataSelected()
		{
			showNoticeDt(NoticeList[DataIndex].noticeSeq);
		}

		/// <summary>
		/// Public, so a notice can be opened by its sequence without going through the list. On
		/// success, setting NoticeListVisible to false also turns the detail panel on.
		/// </summary>
		public void showNoticeDt(string noticeSeq)
		{
			NoticeDetail_Req req = new NoticeDetail_Req() { noticeSeq = noticeSeq };

			APICaller.SendCallAsync<NoticeDetail_Res>(APIName.API_GET_NOTICE, req, res =>
			{
				if (APICaller.isSuccess(res.resultCode))
				{
					NoticeListVisible = false;
					NoticeDate = res.regDate;
					NoticeText = res.noticeContent;
					NoticeTitle = res.noticeTitle;
				}
			});

		}
		#endregion


		#region ShowMore
		private ICommand _ShowMoreCommand;
		public ICommand ShowMoreCommand
		{
			get { return _ShowMoreCommand ?? (_ShowMoreCommand = new RelayCommand2(showMore)); }
		}

		/// <summary>
		/// Example: with page 1 loaded, this requests "2". On success page becomes 2 and the list
		/// becomes the old items followed by the new ones.
		/// </summary>
		private void showMore()
		{
			// The page number goes up only once the next page has arrived, so after a failed call
			// the same page is asked for again.
			Notice_Req req = new Notice_Req() {pageNo = (page + 1).ToString()};

			APICaller.SendCallAsync<Notice_Res>(APIName.API_GET_NOTICELIST, req, res =>
			{
				if (APICaller.isSuccess(res.resultCode))
				{
					page++;
					HasNextPage = "Y".Equals(res.isNextPage);
					// A new list is built and assigned so that the NoticeList setter runs and
					// raises its change notification. Appending to the existing list in place
					// would not go through the setter.
					var list = new List<NoticeItem>();
					list.AddRange(NoticeList);
					list.AddRange(res.noticeList);
					NoticeList = list;
				}
			});
		}
		#endregion

		#region Notice
		private string _NoticeTitle;
		public string NoticeTitle
		{
			get => _NoticeTitle;
			set
			{
				_NoticeTitle = value;
				OnPropertyChanged("NoticeTitle");
			}
		}

		private string _NoticeDate;
		public string NoticeDate
		{
			get => _NoticeDate;
			set
			{
				_NoticeDate = value;
				OnPropertyChanged("NoticeDate");
			}
		}

		private string _NoticeText;
		public string NoticeText
		{
			get => _NoticeText;
			set
			{
				_NoticeText = value;
				OnPropertyChanged("NoticeText");
			}
		}

		private ICommand _BackToListCommand;
		public ICommand BackToListCommand
		{
			get { return _BackToListCommand ?? (_BackToListCommand = new RelayCommand2(backToList)); }
		}

		/// <summary>
		/// Only visibility changes here. The previous title, date and text stay in place until the
		/// next detail load overwrites them.
		/// </summary>
		private void backToList()
		{
			NoticeListVisible = true;
		}
		#endregion
	}
}
