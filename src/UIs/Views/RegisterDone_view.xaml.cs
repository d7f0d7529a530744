/*
 * Completion screen for registration: it only builds its XAML tree and sets no DataContext of its
 * own, so bindings resolve against the one inherited from its parent.
 */
using log4net;
using log4net.Config;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterDone_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterDone_view : UserControl
    {
        public RegisterDone_view()
        {
            InitializeComponent();
        }
    }
}
