/*
 * Builds a Cancel_BottomAreaViewModel from the constructor's arguments and makes it this control's
 * DataContext; the parameterless constructor sets none, so bindings then use the DataContext
 * inherited from the parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.Src.Items;

namespace EVTELIN.UIs.Components
{
    public partial class Cancel_BottomArea : UserControl
    {
        public Cancel_BottomArea()
        {
            InitializeComponent();
        }

        public Cancel_BottomArea(PopupOpenHandler popupOpen, CancelListItem item, Action BackToListCallback, bool isCancelable,string useOrStackAmount)
        {
            InitializeComponent();

            this.DataContext = new ViewModel.Cancel_BottomAreaViewModel(popupOpen, item, BackToListCallback, isCancelable, useOrStackAmount);
        }
    }
}
