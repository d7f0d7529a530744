/*
 * Loads POS personalization values from the executable's appSettings into the shared Util.PosInfo
 * object, and writes or removes single keys. LoadPersonalizationPosSettings reads each key through
 * LoadConfig and parses numbers and booleans with fallbacks. It merges the saved printerList JSON
 * into PosInfo, then converts the legacy printerPort/baudRate pair into a printer entry.
 * SaveConfig and DeleteConfig open the executable-level configuration, change it, save it and
 * refresh the appSettings section, so a later LoadConfig sees the new values. Configuration errors
 * go to App.fnExceptionSendSentry and, for writes and the load routine, also to a message box.
 */
using Newtonsoft.Json;
using EVTELIN.Globalization;
using EVTELIN.Src.Printing.Printer;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows;

namespace EVTELIN.Src.Comn {
    class ConfigUtil {

        /// <summary>
        /// Overwrites Util.PosInfo fields in place, so values set on PosInfo before this call are
        /// replaced; Locale and ShowDate become "" when their keys are absent.
        /// </summary>
        public static void LoadPersonalizationPosSettings() {
            
            try {
                // LoadConfig returns "" rather than null for a missing key, so every later check
                // here is IsNullOrEmpty.
                var oskAvailable = ConfigUtil.LoadConfig(CONFIG_KEY.oskAvailable);
                var printerPort = ConfigUtil.LoadConfig(CONFIG_KEY.printerPort);
                var boudRate = ConfigUtil.LoadConfig(CONFIG_KEY.baudRate);
                var printerList = ConfigUtil.LoadConfig(CONFIG_KEY.printerList);
                Util.PosInfo.Locale = ConfigUtil.LoadConfig(CONFIG_KEY.locale);
                var isForceClosable = ConfigUtil.LoadConfig(CONFIG_KEY.SerialForceClosable);
                Util.PosInfo.ShowDate = ConfigUtil.LoadConfig(CONFIG_KEY.showDate);

                //광고 정보
                try
                {
                    // A missing, non-numeric or too large repeatType makes int.Parse throw
                    // (FormatException for "", OverflowException for "99999999999"); the catch
                    // falls back to 0, the same as PosInfo's initializer, and reports the
                    // exception.
                    Util.PosInfo.replayType = int.Parse(ConfigUtil.LoadConfig(CONFIG_KEY.repeatType));

                }
                catch (Exception e)
                {
                    Util.PosInfo.replayType = 0;
                    App.fnExceptionSendSentry(e);
                }

                try
                {
                    Util.PosInfo.playCount = int.Parse(ConfigUtil.LoadConfig(CONFIG_KEY.playCount));

                }
                catch (Exception e)
                {
                    // Same pattern as repeatType: any parse failure falls back to 1.
                    Util.PosInfo.playCount = 1;
                    App.fnExceptionSendSentry(e);
                }

                try
                {
                    Util.PosInfo.playSecond = int.Parse(ConfigUtil.LoadConfig(CONFIG_KEY.playSecond));

                }
                catch (Exception e)
                {
                    // Same pattern again, falling back to 15.
                    Util.PosInfo.playSecond = 15;
                    App.fnExceptionSendSentry(e);
                }

                // Only a non-empty value changes IsOskAvailable; bool.TryParse ignores case and
                // yields false for anything else, so "True" enables it while "1" or "yes" disables
                // it.
                if (!string.IsNullOrEmpty(oskAvailable)) {
                    bool isOSKAvailable;
                    bool.TryParse(oskAvailable, out isOSKAvailable);
                    Util.PosInfo.IsOskAvailable = isOSKAvailable;
                }
                
                // This is the JSON array PosInfo writes from its _Settings list; a literal "null"
                // deserializes to null, which the ?. skips, and each entry goes through
                // SyncPrinterWithConfig.
                if(!string.IsNullOrEmpty(printerList)) {
                    var deserializedList = JsonConvert.DeserializeObject<List<PrinterSetting>>(printerList);
                    deserializedList?.ForEach(Util.PosInfo.SyncPrinterWithConfig);
                }

                // Runs after the list merge so that AddPrinter saves the merged list together with
                // the converted legacy printer; the new entry enables all three print kinds with
                // quantity 1 and is added even if the same port is already listed.
                if (!string.IsNullOrEmpty(printerPort)) {
                    Util.PosInfo.AddPrinter(new PrinterSetting 
                    { PrinterPort = printerPort, 
                        BaudRate = int.Parse(boudRate),
                        PrintOrderSheet = true,
                        PrintOrderReceipt = true,
                        PrintReceipt = true,
                        PrintOrderSheetQuantity = 1,
                        PrintOrderReceiptQuantity = 1,
                        PrintReceiptQuantity = 1,
                    });
                    // AddPrinter has saved the settings list; the legacy keys are removed, so the
                    // conversion runs only once.
                    ConfigUtil.DeleteConfig(CONFIG_KEY.printerPort, CONFIG_KEY.baudRate);
                }

                // An absent key defaults to true here, unlike PosInfo's false initializer; a
                // present but unparseable value gives false.
                if (!string.IsNullOrEmpty(isForceClosable)) {
                    bool isSerialPortForceClosable;
                    bool.TryParse(isForceClosable, out isSerialPortForceClosable);
                    Util.PosInfo.IsSerialPortForceClosable = isSerialPortForceClosable;
                } else {
                    Util.PosInfo.IsSerialPortForceClosable = true;
                }
            } catch(ConfigurationErrorsException exception) {
                App.fnExceptionSendSentry(exception);
                MessageBox.Show(Message.ERROR_FAILEDFIXEDCODEREADING);
            }
        }

        /// <summary>
        /// Reads the cached ConfigurationManager.AppSettings, which shows new values only because
        /// SaveConfig and DeleteConfig refresh the section. A missing key and a configuration error
        /// both yield "", so callers cannot tell them apart.
        /// </summary>
        public static string LoadConfig(CONFIG_KEY key) {
            try {
                NameValueCollection collection = ConfigurationManager.AppSettings;
                return collection[key.ToString()] ?? "";
            } catch (ConfigurationErrorsException e) {
                App.fnExceptionSendSentry(e);
                return "";
            }
        }

        public static void SaveConfig(CONFIG_KEY key, string value) {
            try {
                // ConfigurationUserLevel.None opens the configuration file beside the executable
                // rather than a per-user file, so the process needs write access to it.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string keyName = String.Empty;
                keyName = key.ToString();
                KeyValueConfigurationCollection keyValueCollection = configuration.AppSettings.Settings;

                if (keyValueCollection[keyName] == null) {
                    keyValueCollection.Add(keyName, value);
                } else {
                    keyValueCollection[keyName].Value = value;
                }
                // Saving only modified entries and then refreshing the appSettings section makes
                // the next LoadConfig read the file again instead of the stale cached copy.
                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
            } catch (ConfigurationErrorsException e) {
                App.fnExceptionSendSentry(e);
                MessageBox.Show(Message.ERROR_FAILEDCONFIGWRITING);
            }
        }

        /// <summary>
        /// Removes each listed key that exists and skips absent ones, then saves once; with no keys
        /// the save and refresh still run.
        /// </summary>
        public static void DeleteConfig(params CONFIG_KEY[] keys) {
            try {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationCollection keyValueCollection = configuration.AppSettings.Settings;
                foreach (var key in keys) {
                    string keyName = String.Empty;
                    keyName = key.ToString();
                    if (keyValueCollection[keyName] != null) {
                        keyValueCollection.Remove(keyName);
                    }
                }
                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
            } catch (ConfigurationErrorsException e) {
                App.fnExceptionSendSentry(e);
                MessageBox.Show(Message.ERROR_FAILEDCONFIGWRITING);
            }
        }
    }
}
