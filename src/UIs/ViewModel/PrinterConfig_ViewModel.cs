/*
 * Backs the printer configuration tab by rebuilding a list of PrinterItem entries from
 * PosInfo.SavedPrinterList whenever that tab is refreshed, and sets HasNoPrint when none are
 * saved. Each entry and the register command open Popup_PrinterConfig with a callback that
 * rebuilds the list, so edits and new printers appear once the popup calls back. Registration
 * stops at five saved printers.
 */
using EVTELIN.Globalization;
using EVTELIN.Properties;
using EVTELIN.Src.Items;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.Components.Popup;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using static EVTELIN.Src.Util;

namespace EVTELIN.UIs.ViewModel
{
    class PrinterConfig_ViewModel : ViewModelBase
    {
        #region VARIABLE

        event PopupOpenHandler PopupOpen;
        private List<PrinterItem> _Printers;

        private bool _HasNoPrint = false;

        #endregion

        public PrinterConfig_ViewModel(ref TabRefreshHandler tbrh, PopupOpenHandler openPopup)
        {
            // The ref parameter makes the new combined delegate land in the caller's field, so the
            // caller's refreshes reach refreshTab.
            tbrh = tbrh + refreshTab;

            PopupOpen += openPopup;

            // Fills the list at construction instead of waiting for the first tab switch.
            refreshTab((int)TABINDEX.PRTCNF_TAB);
        }

        void refreshTab(int tabIndex)
        {
            if (tabIndex != (int)TABINDEX.PRTCNF_TAB) return;

            var printers = new List<PrinterItem>();
            for (int i = 0; i < PosInfo.SavedPrinterList.Count; i++)
            {
                // The index i goes to the item and comes back as x into the edit popup, so the
                // popup works on that slot of SavedPrinterList.
                printers.Add(new PrinterItem(i, PosInfo.SavedPrinterList[i].Setting,
                    x => PopupOpen(new Popup_PrinterConfig((int)x, () => refreshTab((int)TABINDEX.PRTCNF_TAB))),
                    "PRINTLIST"));
            }


            // Assigning a new list rather than adding to the old one raises PropertyChanged for
            // Printers, which lets a bound view reload it.
            Printers = printers;

            if (!(Printers.Count > 0))
            {
                HasNoPrint = true;
            }
            else
            {
                HasNoPrint = false;
            }
        }

        public bool HasNoPrint
        {
            get { return _HasNoPrint; }
            set { _HasNoPrint = value; OnPropertyChanged(); }
        }

        public List<PrinterItem> Printers
        {
            get { return _Printers; }
            set { _Printers = value; OnPropertyChanged(); }
        }

        #region COMMAND
        ICommand _PrinterRegistCommand;

        public ICommand PrinterRegistCommand
        {
            get
            {
                return _PrinterRegistCommand ?? (_PrinterRegistCommand = new RelayCommand2(() => ShowPrinterRegistPopup()));

            }
        }
        private void ShowPrinterRegistPopup()
        {

            // With 5 saved printers the limit message shows and nothing else opens; with 4 the
            // registration popup opens.
            if (PosInfo.SavedPrinterList.Count >= 5)
            {
                PopupOpen(new Popup_CommonTitle(Message.MESSAGE_PRINTER_MAX_FIVE));
                return;
            }

            PopupOpen(new Popup_PrinterConfig(()=>refreshTab((int)TABINDEX.PRTCNF_TAB)));
            
        }
        #endregion


    }
}
