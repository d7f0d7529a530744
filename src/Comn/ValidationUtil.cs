/*
 * Checks that each public property marked Required holds non-blank text, and shows a localized
 * message for the first one that does not.
 */
using EVTELIN.Globalization;
using EVTELIN.Resources;
using EVTELIN.Src;
using EVTELIN.UIs.Views;
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;

namespace EVTELIN.Src.Comn
{
    class ValidationUtil
    {

        /// <summary>
        /// Returns false at the first blank required property, after showing its message. It
        /// returns true when all marked properties pass or none are marked.
        /// </summary>
        public static Boolean checkValidate(Object target)
        {
            PropertyInfo[] propertyInfoArray = target.GetType().GetProperties();

            string message = String.Empty;
            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                Object[] objList = propertyInfo.GetCustomAttributes(false);
                foreach(Attribute attr in objList)
                {
                    if(attr is Required)
                    {
                        // The cast assumes a string property; a Required property of another type
                        // throws InvalidCastException, which is not caught here.
                        String propValue = (String)propertyInfo.GetValue(target, null);
                        propValue = propValue == null? String.Empty: propValue.Trim();
                        if(String.IsNullOrEmpty(propValue))
                        {
                            String fieldName = propertyInfo.Name;
                            // The field label comes from Message under "MESSAGE_VALID_" plus the
                            // property name, for example MESSAGE_VALID_phone for a property named
                            // phone.
                            message = String.Format(Message.MESSAGE_PARAMETER_REQUIRED, Message.ResourceManager.GetString("MESSAGE_VALID_" + fieldName));
                            UiUtill.showMsgPopup(message);
                            return false;
                        }
                        // Stops scanning this property's attributes once Required is handled, so
                        // each property is checked at most once.
                        break;
                    }
                }
            }
            return true;
        }
    }
}
