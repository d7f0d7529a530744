/*
 * Sends a password change for this terminal. The command receives an object holding three secure
 * passwords, RSA-encrypts the current, new and confirmation values, and posts them together with
 * the terminal's fixed code. Only a successful reply runs the callback given to the constructor,
 * and after that the encrypted new password is stored in the config under the login password key.
 */
using EVTELIN.Src.ApiObjects.Register.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Comn;
using System;


namespace EVTELIN.UIs.ViewModel
{
    public class Popup_ChangePasswordViewModel : ViewModelBase
    {
        /// <summary>
        /// Runs after a successful change and before the new password is saved; it may be null.
        /// </summary>
        Action action;
        public Popup_ChangePasswordViewModel(Action action)
        {
            this.action = action;
        }

        private System.Windows.Input.ICommand _ChangePasswordCommand;

        public System.Windows.Input.ICommand ChangePasswordCommand
        {
            get
            {
                if (_ChangePasswordCommand == null)
                {
                    _ChangePasswordCommand = new RelayCommand(ChangePassword);
                }
                return _ChangePasswordCommand;
            }
        }

        private void ChangePassword(object param)
        {
            // If the parameter is of another type, all three strings stay empty and the request is
            // still sent with them.
            IHavePassword3 paramPassword = param as IHavePassword3;
            string password = string.Empty;
            string password2 = string.Empty;
            string password3 = string.Empty;

            if (paramPassword != null)
            {
                password = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(paramPassword.Password));
                password2 = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(paramPassword.Password2));
                password3 = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(paramPassword.Password3));
            }

            APICaller.SendCallAsync<Common_Res>(APIName.API_PASSWORD_CHANGE, new ChangePassword_Req
            {
                fixedCode = EVTELIN.Src.Util.PosInfo.FixedCode,
                password = password,
                newPassword = password2,
                newPasswordConfirm = password3
            }, (delegate (Common_Res res)
                    {
                        if (res.isSuccess())
                        {
                            action?.Invoke();
                            // Stores the encrypted form of the new password, the same string that
                            // was sent as newPassword.
                            ConfigUtil.SaveConfig(CONFIG_KEY.loginPW, password2);
                        }
                    
              }), "");
        }

    }
}
