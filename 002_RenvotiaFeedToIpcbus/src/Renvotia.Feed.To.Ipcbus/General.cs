/*
 * Stores and fetches string values under a fixed current-user registry key, making up to eleven
 * attempts per call with a 1 ms pause after each failure. Both methods share the static retry
 * counter and exit flag and reset them on entry. Each call clears General.lastErrorMessage first,
 * and a call that runs out of retries leaves the last exception message there.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace Renvotia.Feed.To.Ipcbus
{
    public class General
    {
        /// <summary>
        /// Holds the exception message from the most recent registry call that ran out of retries.
        /// </summary>
        public static string lastErrorMessage = "";
    }

    public class RegistryDataProvider
    {
        static int retry = 0;
        static int retryMax = 10;
        static bool isExit = false;
        /// <summary>
        /// Created when the type is initialized; the same subkey is also opened writable into
        /// registryKey, which reads use.
        /// </summary>
        static RegistryKey rootKey = Registry.CurrentUser.CreateSubKey("Renvotia.Feed.MT5.To.WelvoRix");
        static RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
        static RegistryKey registryKey = currentUser.OpenSubKey("Renvotia.Feed.MT5.To.WelvoRix", true);

        public static int Lib_RainReport_Write([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string value)
        {
           int res = 0;

            retry = 0;
            isExit = false;
            General.lastErrorMessage = "";

            while (!isExit)
            {
                try
                {
                    rootKey.SetValue(key, value);
                    isExit = true;
                }
                catch (Exception ex)
                {
                    retry++;
                    System.Threading.Thread.Sleep(1);
                    // The counter is incremented before this test, so with retryMax 10 the loop
                    // gives up on the eleventh failure: failures 1 to 10 leave retry at 1 to 10,
                    // and failure 11 makes it 11, which is greater than 10.
                    if (retry > retryMax)
                    {
                        // The method returns -1 for failure and 0 for success.
                        res = -1;
                        isExit = true;
                        General.lastErrorMessage = ex.Message;
                    }
                }
            }

            return res;
        }

 

        public static void Lib_RainReport_Read([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string key, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] StringBuilder strReturnValue)
        {
            var value = "";
            retry = 0;
            isExit = false;
            General.lastErrorMessage = "";

            while (!isExit)
            {
                try
                {
                    // A missing value yields null, and a non-string value throws on the cast and
                    // is retried like any other failure.
                    if (registryKey != null) value = (string)registryKey.GetValue(key);

                    isExit = true;
                }
                catch (Exception ex)
                {
                    retry++;
                    System.Threading.Thread.Sleep(1);
                    if (retry > retryMax)
                    {
                        isExit = true;
                        General.lastErrorMessage = ex.Message;
                    }
                }
            }

            // If every attempt failed, value keeps its initial value, and appending null adds
            // nothing, so callers must check General.lastErrorMessage to detect a failure.
            strReturnValue.Append(value);
        }
    }
}
