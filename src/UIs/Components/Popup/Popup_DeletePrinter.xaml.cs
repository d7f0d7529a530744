/*
 * Confirmation popup that shows a printer name in printerNameLabel and passes the delete action
 * unchanged to the PopupControl base constructor.
 */
using EVTELIN.UIs.CustomControls;
using System;
using System.Windows;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_DeletePrinter.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_DeletePrinter : PopupControl
    {
        public Popup_DeletePrinter( string printerName, Action deleteAction)
            :base (deleteAction)
        {
            InitializeComponent();

            printerNameLabel.Content = printerName;
        }
    }
}
