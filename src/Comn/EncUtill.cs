/*
 * Encrypts, decrypts and hashes strings for the rest of the program. RSA encryption reads a public
 * key's Modulus and Exponent from an XML resource and hands them, with the text, to DllHandler.
 * The AES pair encrypts and decrypts with CBC and PKCS7 under a key taken from Util.PosInfo. The
 * ON pair repeats that scheme with a second key, so text must be decrypted by the method that
 * matches its encryptor. Failures inside their try blocks are reported through
 * App.fnExceptionSendSentry and become an empty string rather than an exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Xml;

namespace EVTELIN.Src.Comn
{
    class EncUtill
    {
         /// <summary>
         /// Forwards unchanged, so its result and failure behaviour are exactly those of
         /// getRSAEncStringByChilkat.
         /// </summary>
         [Obsolete("getRSAEncString is deprecated, please use getRSAEncStringByChilkat instead.")]
        public static string getRSAEncString(string inputString)
        {
            return getRSAEncStringByChilkat(inputString);
        }

        private static readonly char[] padding = { '=' };

        /// <summary>
        /// Returns the text encrypted by DllHandler with the public key stored in the pubkey_prod
        /// resource. It returns an empty string if anything in the try block throws, including
        /// malformed key XML.
        /// </summary>
        public static String getRSAEncStringByChilkat(String inputstring)
        {
            try
            {
                String pubkey = "";
                pubkey = EVTELIN.Properties.Resources.pubkey_prod;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(pubkey);

                XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes("/RSAKeyValue");
                String exp = String.Empty;
                String mod = String.Empty;
                // The absolute path can match only the root element. The loop therefore runs once
                // when the root is RSAKeyValue and not at all otherwise, which leaves exp and mod
                // empty and passes them on as they are. A missing Exponent or Modulus child makes
                // SelectSingleNode return null, and the resulting exception lands in the catch.
                foreach (XmlNode node in nodeList)
                { 
                    // get values from XmlNodeList  
                    exp = node.SelectSingleNode("Exponent").InnerText;
                    mod = node.SelectSingleNode("Modulus").InnerText;
                }

                string resultedStr;
                // The ciphertext comes back only through the out parameter, and whatever
                // DllHandler leaves there is returned as is.
                DllHandler.Instance.GetRSAEncString(inputstring, mod, exp, out resultedStr);

                return resultedStr;
            }
            catch (Exception e)
            {
                // Any failure is reported, logged with its stack trace and turned into an empty
                // string, so callers must read "" as failure rather than as ciphertext.
                App.fnExceptionSendSentry(e);
                Util.consoleLog(e.Message);
                Util.consoleLog(e.StackTrace);
                return "";
            }
        }

        public static String getRSADecString(String inputString)
        {
            return String.Empty;
        }

        /// <summary>
        /// Copies a SecureString into an ordinary managed string. A null argument is logged and
        /// gives an empty string instead of an exception.
        /// </summary>
        public static String ConvertToUnsecureString(System.Security.SecureString securePassword)
        {
            if (securePassword == null)
            {
                Util.consoleLog("Secure String is Empty");
                return String.Empty;
            }

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Runs even when PtrToStringUni throws. It zeroes the unmanaged copy before
                // freeing it, so the plain characters do not remain in native memory.
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Returns the SHA-256 digest of the text as 64 lowercase hex characters. A null argument
        /// throws from GetBytes.
        /// </summary>
        public static String getSha256(String plainTxt)
        {
            SHA256 sha256Hash = new SHA256Managed();
            // The text is hashed as ASCII bytes, so each non-ASCII character becomes '?'. For
            // example, "é" and "ü" produce the same digest.
            byte[] bytes = sha256Hash.ComputeHash(Encoding.ASCII.GetBytes(plainTxt));
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // x2 pads every byte to two digits, so 0x0A becomes "0a" rather than "a", which
                // keeps the output length fixed.
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Encrypts the trimmed text with AES-CBC under PosInfo.EncKey and returns it as Base64.
        /// Null, empty or whitespace-only input returns an empty string before any key is set.
        /// </summary>
        public static string getAESEncString(string inputString)
        {
            if(!String.IsNullOrEmpty(inputString))
            {
                inputString = inputString.Trim();
            }

            if (String.IsNullOrEmpty(inputString))
            {
                return string.Empty;
            }

            RijndaelManaged aesCrypto = new RijndaelManaged();
            aesCrypto.KeySize = 256;
            aesCrypto.BlockSize = 128;
            aesCrypto.Mode = CipherMode.CBC;
            aesCrypto.Padding = PaddingMode.PKCS7;
            // Assigning Key resets KeySize to the key's own length, so EncKey must encode to 16,
            // 24 or 32 UTF-8 bytes. Other lengths make this assignment throw, and because it is
            // outside the try, the exception reaches the caller.
            aesCrypto.Key = Encoding.UTF8.GetBytes(Util.PosInfo.EncKey);
            // getAESDecString builds the same 16-byte IV, and decryption only works when the two
            // agree.
            aesCrypto.IV = new byte[16];


            ICryptoTransform encrytor = aesCrypto.CreateEncryptor(aesCrypto.Key, aesCrypto.IV);
            byte[] cipher = null;

            using (MemoryStream mStream = new MemoryStream())
            {
                using(CryptoStream cStream = new CryptoStream(mStream, encrytor, CryptoStreamMode.Write))
                {
                    try
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(inputString);
                        cStream.Write(bytes, 0, bytes.Length);
                    }
                    catch (Exception ex)
                    {
                        App.fnExceptionSendSentry(ex);
                        Util.consoleLog(ex.Message);
                        return "";
                    }
                }
                // This is read only after the CryptoStream's using block ends, because disposing
                // that stream writes the final padded block. Reading earlier would miss that
                // block.
                cipher = mStream.ToArray();
            }

            // PKCS7 always adds padding. Worked through: 5 input bytes give 16 cipher bytes and 24
            // Base64 characters, while exactly 16 input bytes give 32 cipher bytes and 44
            // characters.
            string result = Convert.ToBase64String(cipher);

            return result;
        }

        /// <summary>
        /// Reverses getAESEncString: it decodes the Base64, decrypts with the same key and IV, and
        /// reads the plaintext. The input is not trimmed or checked first.
        /// </summary>
        public static String getAESDecString(string inputString)
        {
            RijndaelManaged aesCrypto = new RijndaelManaged();
            aesCrypto.Padding = PaddingMode.PKCS7;
            aesCrypto.Mode = CipherMode.CBC;
            aesCrypto.KeySize = 256;
            aesCrypto.BlockSize = 128;
            aesCrypto.Key = Encoding.UTF8.GetBytes(Util.PosInfo.EncKey);
            aesCrypto.IV = new byte[16];

            String result = String.Empty;
            

            try
            {
                // Null or malformed Base64, a different key and bad padding all throw inside this
                // try and end in the catch below.
                byte[] arrayBytes = Convert.FromBase64String(inputString);
                using (MemoryStream mStream = new MemoryStream(arrayBytes))
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, aesCrypto.CreateDecryptor(aesCrypto.Key, aesCrypto.IV), CryptoStreamMode.Read))
                    {
                        // StreamReader reads UTF-8 by default, which matches the encoding used
                        // when encrypting.
                        using (StreamReader sReader = new StreamReader(cStream))
                        {
                            result = sReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
                // Unlike the encryptor, this path shows a modal message box with the exception
                // details and then returns the still-empty result.
                MessageBox.Show("ERROR CAUSED IN DEC :: " + ex.Message + " , " + ex.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Uses the same scheme as getAESEncString but is keyed with PosInfo.OnEncKey, so its
        /// output decrypts through getONAESDecString.
        /// </summary>
        public static string getONAESEncString(string inputString)
        {
            if (!String.IsNullOrEmpty(inputString))
            {
                inputString = inputString.Trim();
            }

            if (String.IsNullOrEmpty(inputString))
            {
                return string.Empty;
            }

            RijndaelManaged aesCrypto = new RijndaelManaged();
            aesCrypto.KeySize = 256;
            aesCrypto.BlockSize = 128;
            aesCrypto.Mode = CipherMode.CBC;
            aesCrypto.Padding = PaddingMode.PKCS7;
            // The same 16, 24 or 32-byte length rule that applies to EncKey applies to OnEncKey,
            // and a failure here is also outside the try.
            aesCrypto.Key = Encoding.UTF8.GetBytes(Util.PosInfo.OnEncKey);
            aesCrypto.IV = new byte[16];


            ICryptoTransform encrytor = aesCrypto.CreateEncryptor(aesCrypto.Key, aesCrypto.IV);
            byte[] cipher = null;

            using (MemoryStream mStream = new MemoryStream())
            {
                using (CryptoStream cStream = new CryptoStream(mStream, encrytor, CryptoStreamMode.Write))
                {
                    try
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(inputString);
                        cStream.Write(bytes, 0, bytes.Length);
                    }
                    catch (Exception ex)
                    {
                        App.fnExceptionSendSentry(ex);
                        Util.consoleLog(ex.Message);
                        return "";
                    }
                }
                cipher = mStream.ToArray();
            }

            string result = Convert.ToBase64String(cipher);

            return result;
        }

        /// <summary>
        /// Mirrors getAESDecString with OnEncKey. Text encrypted under EncKey will normally fail
        /// here, which brings up the message box and returns an empty string.
        /// </summary>
        public static String getONAESDecString(string inputString)
        {
            RijndaelManaged aesCrypto = new RijndaelManaged();
            aesCrypto.Padding = PaddingMode.PKCS7;
            aesCrypto.Mode = CipherMode.CBC;
            aesCrypto.KeySize = 256;
            aesCrypto.BlockSize = 128;
            aesCrypto.Key = Encoding.UTF8.GetBytes(Util.PosInfo.OnEncKey);
            aesCrypto.IV = new byte[16];

            String result = String.Empty;


            try
            {
                byte[] arrayBytes = Convert.FromBase64String(inputString);
                using (MemoryStream mStream = new MemoryStream(arrayBytes))
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, aesCrypto.CreateDecryptor(aesCrypto.Key, aesCrypto.IV), CryptoStreamMode.Read))
                    {
                        using (StreamReader sReader = new StreamReader(cStream))
                        {
                            result = sReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
                MessageBox.Show("ERROR CAUSED IN DEC :: " + ex.Message + " , " + ex.StackTrace);
            }

            return result;
        }
    }
}
