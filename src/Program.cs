/*
 * Reads a timeout, a volume and two flags from the command line, then runs one form. With
 * "register", the registration dialog appears only if the current user's registry doesn't already
 * record auto-registration. Otherwise the main Form1 window opens.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MediaPlayerFree
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Defaults for arguments that aren't given. int.TryParse resets a value to 0 when its
            // text isn't a number, so "seconds abc" gives 0.
            int nSeconds = 15;
            int nVolume = 0;
            bool bRegister = false;
            bool bTest = false;
            try
            {
                if (args != null)
                {
                    for (int x = 0; x < args.Length; x++)
                    {
                        // Matching is a case-insensitive suffix test, so "-seconds 20" and
                        // "/Seconds 20" both give 20. The value token is itself tested against the
                        // suffixes on the next pass.
                        if (args[x].ToLower().EndsWith("seconds") && args.Length > x + 1)
                        {
                            int.TryParse(args[x + 1], out nSeconds);
                        }
                        if (args[x].ToLower().EndsWith("volume") && args.Length > x + 1)
                        {
                            int.TryParse(args[x + 1], out nVolume);
                            // Clamped to 0..100, so "volume 150" gives 100 and "volume -5" gives
                            // 0.
                            nVolume = Math.Min(nVolume, 100);
                            nVolume = Math.Max(nVolume, 0);
                        }

                        if (args[x].ToLower().EndsWith("register"))
                        {
                            bRegister = true;
                        }

                        if (args[x].ToLower().EndsWith("test"))
                        {
                            bTest = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Reached only if the loop throws, such as on a null argument. The other values
                // keep whatever they held by then.
                nSeconds = 30;
            }

            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes before the first
            // form is built.
            Application.SetCompatibleTextRenderingDefault(false);
            if (bRegister)
            {
                // If auto-registration is already recorded, no form runs and the program ends at
                // once.
                if (!GetAutoRegister())
                {
                    Application.Run(new Register(true));
                }
            }
            else
            {
                Application.Run(new Form1(nSeconds, nVolume, bTest));
            }
        }

        /// <summary>
        /// Reads RegisterAuto from the 64-bit view of HKEY_CURRENT_USER. It returns true only for a
        /// value whose text parses as a nonzero integer. A missing value yields the default false,
        /// and its text "False" doesn't parse. Any exception also gives false.
        /// </summary>
        static bool GetAutoRegister()
        {
            bool bRegister = false;
            try
            {
                RegistryKey hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                if (hkcu != null)
                {
                    RegistryKey key = hkcu.OpenSubKey(Form1.subkey);
                    if (key != null)
                    {
                        object ob = key.GetValue("RegisterAuto", false);
                        if (ob != null)
                        {
                            int nRegister = 0;
                            if (int.TryParse(ob.ToString(), out nRegister))
                            {
                                if (nRegister != 0)
                                {
                                    bRegister = true;
                                }
                            }
                        }
                        key.Close();
                    }
                    hkcu.Close();
                    hkcu.Dispose();
                    hkcu = null;
                }
            }
            catch (Exception)
            {
            }
            return bRegister;
        }
    }
}
