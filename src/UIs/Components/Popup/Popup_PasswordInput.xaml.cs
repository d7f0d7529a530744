/*
 * Password popup that exposes the PasswordBox's SecureString through IHavePassword, so code that
 * holds only that interface can read it, while a view model built with the close handler serves
 * the bindings.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_PasswordInput.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PasswordInput : CustomControls.PopupControl, IHavePassword
    {

        public Popup_PasswordInput()
        {
            InitializeComponent();
        }

        public Popup_PasswordInput(PopupCloseHandler popupClose)
        {
            InitializeComponent();
            DataContext = new Popup_PasswordInputViewModel(popupClose);
        }

        public SecureString Password
        {
            // The value is read from UserPassword on each access and is not cached, so it always
            // reflects the current input.
            get { return UserPassword.SecurePassword; }
        }
    }
}
