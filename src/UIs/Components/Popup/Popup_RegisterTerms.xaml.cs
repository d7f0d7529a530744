/*
 * Terms agreement popup that uses the login view model as its DataContext. It routes the inner
 * terms view's cancel and next buttons to the base cancel and OK handlers, which hold the given
 * actions.
 */
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_RegisterTerms.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_RegisterTerms : PopupControl
    {
        private readonly LoginViewModel _vm;

        public Popup_RegisterTerms(LoginViewModel loginViewModel, Action nextAction, Action cancelAction = null) : base(nextAction, cancelAction)
        {
            InitializeComponent();
            _vm = loginViewModel;
            DataContext = loginViewModel;

            registerTermsView.btnCancel.Click += CancelButton_Click;
            registerTermsView.btnNext.Click += OkButton_Click;
        }
    }
}
