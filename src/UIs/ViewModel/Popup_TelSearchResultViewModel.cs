/*
 * Backs a customer search result popup. The select command takes the customer at DataIndex and
 * passes its custSeq, together with true, to the close handler given to the constructor.
 */
using EVTELIN.Src.Items;
using EVTELIN.UIs.Comn;
using System.Collections.Generic;

namespace EVTELIN.UIs.ViewModel
{
    public class Popup_TelSearchResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Row to select. It starts at 0, the first customer, and must lie within SearchCustList
        /// when CustSelect runs, or the list indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public int DataIndex;
        private List<SearchCustomerItem> _SearchCustList;
        public List<SearchCustomerItem> SearchCustList
        {
            get { return _SearchCustList; }
            set
            {
                _SearchCustList = value;
                this.OnPropertyChanged("SearchCustList");
            }
        }
        private event EventHandlers.PopupCloseHandler2 PopupClose;
        public Popup_TelSearchResultViewModel(EventHandlers.PopupCloseHandler2 popupClose, List<SearchCustomerItem> list)
        {
            PopupClose += popupClose;
            this.SearchCustList = list;

        }

        private System.Windows.Input.ICommand _SelectCommand;
        public System.Windows.Input.ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand2(CustSelect);
                }
                return _SelectCommand;
            }
        }

        private void CustSelect()
        {
            string custSeq = SearchCustList[DataIndex].custSeq;
            PopupClose(true, custSeq);
        }
    }
}
