/*
 * Reads values from under HKEY_LOCAL_MACHINE and returns them as strings through ToString. It
 * gives null when the subkey or the value is absent.
 */
using Microsoft.Win32;

namespace Jalberia.Hippocrates.LiveUpdate
{
    public sealed class RegistryUtils
    {
        public static string ReadKey(string aPath, string aKey)
        {
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(aPath))
            {
                if (rk != null)
                {
                    object o = rk.GetValue(aKey);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return null;
        }

        //-----------------------------------------------------
        public static string ReadHippocratesInstallationDir()
        {
            // Yields null if the installation directory was never recorded.
            return ReadKey(@"SOFTWARE\Jalberia", "InstDir");
        }
    }
}
