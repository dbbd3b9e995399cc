/*
 * Exposes static entry points, taking UTF-16 strings as their LPWStr marshaling declares, that
 * store, read and delete string values under HKEY_CURRENT_USER, and that register instruments and
 * push their quotes. SendData, GetData and Deinit wrap WriteKey, ReadKey and DeleteSubKeyTree,
 * turning exceptions into a returned message or an empty result. GetData_Queue reads one value
 * under a nested key and then removes it. AddSymbol records each new instrument name in the static
 * Symbols map before asking ipcbus for a bus connector, and SendQuotes reaches only instruments
 * that ipcbus has mapped.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.InteropServices;
using Microsoft.Win32;
#endregion

namespace Pelnelin
{
    public class Functions
    {
        #region Тесты
        public static int Add(int left, int right)
        {
            return left + right;
        }

        public static string Test()
        {
            string value = "The quick brown fox jumps over the lazy dog.";
            return value;
        }

        public static string SayHello([MarshalAs(UnmanagedType.LPWStr)] string pMessage)
        {
            return pMessage;
        }
        #endregion

        public static string SendData(
            [MarshalAs(UnmanagedType.LPWStr)] string subKey,
            [MarshalAs(UnmanagedType.LPWStr)] string keyName,
            [MarshalAs(UnmanagedType.LPWStr)] string value)
        {
            try
            {
                // WriteKey returns without writing when value is null or either name is empty, so
                // an empty return means no exception was thrown, not that a value was written.
                Functions.WriteKey(subKey, keyName, value);
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any failure, such as a registry permission error, comes back to the caller as
                // its message text instead of an exception.
                return ex.Message;
            }
        }

        public static string GetData(
             [MarshalAs(UnmanagedType.LPWStr)] string subKey,
             [MarshalAs(UnmanagedType.LPWStr)] string keyName)
        {
            string text = "";
            try
            {
                // ReadKey returns null when the key exists but the value name doesn't, so GetData
                // can return null as well as an empty string.
                text = Functions.ReadKey(subKey, keyName);
            }
            catch
            {
            }
            return text;
        }


        public static string GetData_Queue(
             [MarshalAs(UnmanagedType.LPWStr)] string subKey,
             [MarshalAs(UnmanagedType.LPWStr)] string keyName)
        {
            string text = "";

            try
            {
                // A null or empty subKey skips all registry access and returns an empty string.
                if (!string.IsNullOrEmpty(subKey))
                {
                    try
                    {
                        RegistryKey currentUser = Registry.CurrentUser;
                        RegistryKey registryKey = currentUser.OpenSubKey(subKey);
                        if (registryKey != null)
                        {
                            // The nested key is opened writable because the value that is read
                            // gets deleted afterwards.
                            RegistryKey registryKey2 = registryKey.OpenSubKey(keyName, true);
                            if (registryKey2 != null)
                            {
                                string keyName2 = "";

                                string[] valueNames = registryKey2.GetValueNames();
                                // Only the first name from GetValueNames is used and the loop
                                // breaks after one pass, so each call removes at most one value.
                                for (int i = 0; i < valueNames.Length; i++)
                                {
                                    string keyName3 = valueNames[i];
                                    keyName2 = keyName3;

                                    // A value that isn't a string makes the cast throw; the catch
                                    // below then skips the delete, so that value stays in place.
                                    text = (string)registryKey2.GetValue(keyName2.ToUpper());
                                    break;
                                }
                                // An empty keyName2 means the key had no values, so nothing is
                                // deleted and text stays empty.
                                if (keyName2 != "")
                                {
                                    registryKey2.DeleteValue(keyName2);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return text;
        }


        #region Сервис

        public static string Deinit(
             [MarshalAs(UnmanagedType.LPWStr)] string subKey)
        {
            try
            {
                // A missing key is not an error: DeleteSubKeyTree returns without doing anything
                // and Deinit returns an empty string.
                Functions.DeleteSubKeyTree(subKey);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Запись данных в реестр
        /// </summary>
        public static void WriteKey(string subKey, string keyName, object value)
        {
            // A null value, an empty keyName or an empty subKey each return without writing
            // anything.
            if (value != null)
            {
                if (!string.IsNullOrEmpty(keyName))
                {
                    if (string.IsNullOrEmpty(subKey))
                    {
                        return;
                    }
                    // CreateSubKey opens the key if it already exists, or creates it along with
                    // any missing parents, so a repeated call overwrites the same value.
                    RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(subKey);
                    // The value name is uppercased here and in ReadKey, so keyName "bid" and "BID"
                    // both address the value named BID.
                    registryKey.SetValue(keyName.ToUpper(), value);
                }
            }
        }

        /// <summary>
        /// Чтение данных из реестра
        /// </summary>
        public static string ReadKey(string subKey, string keyName)
        {
            string text = "";

            if (!string.IsNullOrEmpty(keyName))
            {
                if (string.IsNullOrEmpty(subKey))
                {
                    return text;
                }
                try
                {
                    RegistryKey currentUser = Registry.CurrentUser;
                    RegistryKey registryKey = currentUser.OpenSubKey(subKey);
                    if (registryKey != null)
                    {
                        // GetValue returns null for a missing name, leaving text null rather than
                        // empty; a non-string value throws on the cast, which is swallowed and
                        // leaves text empty.
                        text = (string)registryKey.GetValue(keyName.ToUpper());
                    }
                }
                catch
                {
                }
            }
            return text;
        }

        /// <summary>
        /// Deletes all the subkeys and values of the specified key.
        /// </summary>
        /// <param name="subKey">Имя раздела, подлежащего удалению.</param>
        public static void DeleteSubKeyTree(string subKey)
        {
            RegistryKey registryKey = Registry.CurrentUser;
            // The writable open only tests that the key exists; a null subKey throws here and
            // reaches the caller.
            RegistryKey registryKey2 = registryKey.OpenSubKey(subKey, true);

            if (registryKey2 != null)
            {
                registryKey.DeleteSubKeyTree(subKey);
            }
        }

        public static string AddSymbol(
            [MarshalAs(UnmanagedType.LPWStr)] string instrumentName
            )
        {
            string result = "";

            try
            {
                // A name already in Symbols returns an empty result without touching the bus; a
                // null name throws here and yields "ERROR".
                if (!Symbols.ContainsKey(instrumentName))
                {
                    InfoSymbol sym = new InfoSymbol();
                    sym.InstrumentName = instrumentName;
                    sym.CountWarning = 0;
                    sym.LastValueAsk = "0";
                    sym.LastValueBid = "0";
                    // Ticks count 100 ns units, so dividing by 10,000,000 gives whole seconds; for
                    // example, 15,000,000 ticks becomes 1.
                    sym.Timer = System.DateTime.Now.Ticks / 10000000;
                    // The symbol is stored before the bus call, so if that call reports an error,
                    // a later AddSymbol for the same name won't try again.
                    Symbols.Add(instrumentName, sym);

                    // Empty on success, otherwise ipcbus's error text; an exception thrown from
                    // the native DLL lands in the catch below.
                    result = ipcbus.meldetec_AddBusConnector(instrumentName);
                }
            }
            catch
            {
                result = "ERROR";
            }

            return result;
        }

        /// <summary>
        /// Объявляем переменную (глобальная)
        /// </summary>
        static Dictionary<string, InfoSymbol> Symbols = new Dictionary<string, InfoSymbol>();


        public static void SendQuotes(
            [MarshalAs(UnmanagedType.LPWStr)] string instrumentName,
            double bid,
            double ask
            )
        {
            // Quotes for an instrument that has no mapped bus connector are dropped, and the
            // native call's result isn't returned.
            ipcbus.meldetec_SendQuotes(instrumentName, bid, ask);
        }

        #endregion

    }
}
