/*
 * Builds the URLs that open the menu-order web pages, each one carrying a token that identifies
 * the store. Both private builders take a host from Api_Resources under a TargetHost name and a
 * path under the MenuOrderMode name. They then attach a token made by createMenuOrderToken; the On
 * variants differ only in the host key. Tokens are Newtonsoft JSON of a small class, turned into
 * URL-safe Base64 without padding by Encode, which Decode reverses.
 */
using Newtonsoft.Json;
using EVTELIN.Globalization;
using EVTELIN.Properties;
using EVTELIN.Resources;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Pages;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using System.Windows;
using Message = EVTELIN.Globalization.Message;

namespace EVTELIN.Src.Comn
{
    class MenuOrderToken
    {
        public string orderSeq { get; set; }
        public int storeCode { get; set; }
        public string fixedCode { get; set; }
        public int type { get; set; }
    }
    class MenuOrderWebToken
    {
        public int storeCode { get; set; }
        public string userCode { get; set; }
        public int type { get; set; }
    }
    public class MenuOrderUtil
    {
        private static readonly ResourceManager apiSource = Api_Resources.ResourceManager;

        /// <summary>
        /// The host resource must hold an absolute URI, or new Uri throws. Setting Query on
        /// UriBuilder adds the leading '?' by itself.
        /// </summary>
        private static string GetMenuOrderUrl(MenuOrderMode mode, string orderSeq)
        {
            string host = "";
            host = apiSource.GetString(TargetHost.Menu_Target_Run.ToString());


            UriBuilder ub = new UriBuilder(new Uri(host));
            ub.Path = apiSource.GetString(mode.ToString());
            ub.Query = "token=" + createMenuOrderToken(orderSeq);

            Util.consoleLog("menuPath :: " +ub.ToString());

            return ub.ToString();
        }

        public static string GetMenuOrderUiUrl()
        {
            // Passing null leaves orderSeq out of the token entirely, because the serializer
            // ignores null values.
            return GetMenuOrderUrl(MenuOrderMode.MENU_POS_UI, null);
        }

        public static string GetMenuOrderSheetUrl(string orderSeq)
        {
            return GetMenuOrderUrl(MenuOrderMode.MENU_ORDER_SHEET, orderSeq);
        }

        public static string GetMenuOrderCanceltUrl(string orderSeq)
        {
            return GetMenuOrderUrl(MenuOrderMode.MENU_ORDER_CANCEL, orderSeq);
        }
        private static string GetOnMenuOrderUrl(MenuOrderMode mode, string orderSeq)
        {
            string host = "";
            host = apiSource.GetString(TargetHost.On_Menu_Target_Run.ToString());


            UriBuilder ub = new UriBuilder(new Uri(host));
            ub.Path = apiSource.GetString(mode.ToString());
            ub.Query = "token=" + createMenuOrderToken(orderSeq);

            Util.consoleLog("menuPath :: " + ub.ToString());

            return ub.ToString();
        }

        public static string GetOnMenuOrderUiUrl()
        {
            return GetOnMenuOrderUrl(MenuOrderMode.MENU_POS_UI, null);
        }

        public static string GetOnMenuOrderSheetUrl(string orderSeq)
        {
            return GetOnMenuOrderUrl(MenuOrderMode.MENU_ORDER_SHEET, orderSeq);
        }

        public static string GetOnMenuOrderCanceltUrl(string orderSeq)
        {
            return GetOnMenuOrderUrl(MenuOrderMode.MENU_ORDER_CANCEL, orderSeq);
        }

        /// <summary>
        /// The token carries storeCode from affSeq, fixedCode and type 0, plus orderSeq only when
        /// it is non-empty; an empty string is treated like null and omitted. Example without an
        /// order: {"storeCode":12,"fixedCode":"A1","type":0}.
        /// </summary>
        public static string createMenuOrderToken(string orderSeq)
        {
            MenuOrderToken tk = new MenuOrderToken()
            {
                storeCode = Util.PosInfo.affSeq,
                fixedCode = Util.PosInfo.FixedCode,
                type = 0
            };

            if(!string.IsNullOrEmpty(orderSeq))
            {
                tk.orderSeq = orderSeq;
            }

            String jsonToken = JsonConvert.SerializeObject(tk, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });

            Util.consoleLog("Token string :: " +jsonToken);

            return Encode(new UTF8Encoding().GetBytes(jsonToken));
        }
        
        /// <summary>
        /// Uses the same encoding as the order token, but with userCode filled from FixedCode, type
        /// 3 and no order sequence.
        /// </summary>
        public static string createMenuOrderWebToken()
        {
            MenuOrderWebToken tk = new MenuOrderWebToken()
            {
                storeCode = Util.PosInfo.affSeq,
                userCode = Util.PosInfo.FixedCode,
                type = 3
            };
            
            String jsonToken = JsonConvert.SerializeObject(tk, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });

            Util.consoleLog("Token string :: " + jsonToken);

            return Encode(new UTF8Encoding().GetBytes(jsonToken));
        }
        static public String Encode(byte[] arg)
        {
            if (arg == null) { throw new ArgumentNullException("arg"); }
            var base64 = Convert.ToBase64String(arg);
            // Produces the Base64url form: padding is dropped, '/' becomes '_' and '+' becomes
            // '-'. For example, bytes FB FF give "+/8=" and then "-_8".
            return base64.Replace("=", "").Replace("/", "_").Replace("+", "-");
        }

        static public String ToBase64(String arg)
        {
            if (arg == null) { throw new ArgumentNullException("arg"); }
            // Restores padding up to the next multiple of four: length 6 gets "==" to reach 8, and
            // length 8 gets none. A length one above a multiple of four gets three '=' characters,
            // which FromBase64String in Decode rejects.
            var base64 = arg.PadRight(arg.Length + (4 - arg.Length % 4) % 4, '=').Replace("_", "/").Replace("-", "+");
            return base64;
        }

        static public Byte[] Decode(String arg)
        {
            var base64 = ToBase64(arg);
            return Convert.FromBase64String(base64);
        }
    }
}
