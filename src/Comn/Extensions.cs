/*
 * Extension helpers. Two reflect over an object's properties through TypeDescriptor to produce
 * key/value text, skipping null-valued properties and JSON-serializing non-string values. One maps
 * a result-code enum to its text, and one tests a string for several substrings.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace EVTELIN.Src.Comn {
    public static class Extensions {

        /// <summary>
        /// Keys are property names, and each pair is also written to Util.consoleLog; strings
        /// bypass JSON so "abc" carries no added quotes, while a bool becomes true and a list
        /// becomes a JSON array.
        /// </summary>
        public static NameValueCollection ToNameValueCollection<T>(this T dynamicObject) {
            NameValueCollection collection = new NameValueCollection();
            foreach(PropertyDescriptor descriptor in TypeDescriptor.GetProperties(dynamicObject)) {
                if (descriptor.GetValue(dynamicObject) == null) continue;
                var value = descriptor.GetValue(dynamicObject);
                string valueString = string.Empty;
                if (value.GetType() != typeof(string)) { 
                    valueString = JsonConvert.SerializeObject(value);
                } else {
                    valueString = descriptor.GetValue(dynamicObject).ToString();
                }
                string key = descriptor.Name;

                Util.consoleLog("CLASS :: " + dynamicObject.GetType().Name + " / PROPERTY :: " + key + " / VALUE :: " + valueString);
                collection.Add(key, valueString);
            }
            return collection;
        }

        public static string GetCode(this RCNAME code)
        {
            // The enum member's name from code.ToString() is the key looked up in
            // APICaller.resultCode.
            return APICaller.resultCode.GetString(code.ToString());
        }

        /// <summary>
        /// Returns one line per non-null property in the same row format ToNameValueCollection
        /// logs; ints use ToString and other non-strings use JSON.
        /// </summary>
        public static string ToStringValue<T>(this T dynamicObject) {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(dynamicObject)) {
                if (descriptor.GetValue(dynamicObject) == null) continue;
                var value = descriptor.GetValue(dynamicObject);                
                string valueString = string.Empty;
                if(value.GetType() == typeof(string))
                {
                    valueString = descriptor.GetValue(dynamicObject).ToString();
                }else if(value.GetType() == typeof(int))
                {
                    valueString = value.ToString();
                } else { 
                    valueString = JsonConvert.SerializeObject(value);
                } 
                string key = descriptor.Name;
                string row = "CLASS :: " + dynamicObject.GetType().Name + " / PROPERTY :: " + key + " / VALUE :: " + valueString;
                stringBuilder.AppendLine(row);
            }
            return stringBuilder.ToString();
        }

        public static bool ContainsAny(this string haystack, params string[] needles) {
            // True when any needle is a case-sensitive substring; an empty needle matches any
            // haystack, and an empty needle list gives false.
            return needles.Any(haystack.Contains);
        }

        

    }
}
