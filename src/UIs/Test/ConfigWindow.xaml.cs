/*
 * A test page whose buttons act on the program directly. Only two handlers do anything: one
 * deletes two configuration entries through ConfigUtil, and the other asks the main window to end
 * the program.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EVTELIN.Src.Comn;
using EVTELIN.Src.DllApiObject;
using EVTELIN.UIs.CustomControls;
using Newtonsoft.Json.Linq;

namespace EVTELIN.UIs.Test
{
    /// <summary>
    /// ConfigWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ConfigWindow : NonNavigationPage
    {
        public ConfigWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            

        }

       


        private void Button_Click_1  (object sender, RoutedEventArgs e)
        {
            
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {            


            
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Removes the stored appKeyID and fixedCode entries in one call.
            ConfigUtil.DeleteConfig(CONFIG_KEY.appKeyID, CONFIG_KEY.fixedCode);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // Casting the main window to PosMain assumes it is that type. KillProgram is passed an
            // empty string.
            PosMain main = (PosMain)Application.Current.MainWindow;
            main.KillProgram("");
        }

       

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
