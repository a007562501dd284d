/*
 * Helpers shared by the player tests. RegistryScope isolates the opt-in registry values for one
 * test. TestUtil pumps the message loop, finds an unused port, redirects the event log and looks
 * up menu items by text. Because these helpers touch process-wide state, the assembly attribute
 * turns off parallel test runs, so no two tests see each other's registry values, Host, Menu.xml
 * or event-log folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaPlayerFree.Tests
{
    /// <summary>
    /// Clears the opt-in values under Form1.subkey for a test and puts back what was there.
    /// </summary>
    sealed class RegistryScope : IDisposable
    {
        /// <summary>
        /// The only values saved and restored; anything else under the key is left alone.
        /// </summary>
        static readonly string[] arrNames = { "RegisterAuto", "RegisterEmail" };
        /// <summary>
        /// Saved values and their kinds are indexed like arrNames; a null entry means the value did
        /// not exist.
        /// </summary>
        readonly object[] arrSaved = new object[arrNames.Length];
        readonly RegistryValueKind[] arrKinds = new RegistryValueKind[arrNames.Length];

        public RegistryScope()
        {
            // CreateSubKey opens the key or creates it, so the scope also works on a machine where
            // the player has never run.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.subkey))
            {
                for (int x = 0; x < arrNames.Length; x++)
                {
                    arrSaved[x] = key.GetValue(arrNames[x]);
                    if (arrSaved[x] != null) { arrKinds[x] = key.GetValueKind(arrNames[x]); }
                    // Passing false means no error is raised when the value is already absent.
                    key.DeleteValue(arrNames[x], false);
                }
                // Flushed so the cleared values are written to the store at once.
                key.Flush();
            }
        }

        public static object Get(string sName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Form1.subkey))
            {
                // Returns null when the key or the value is missing, which the tests assert for a
                // run that stored nothing.
                return key == null ? null : key.GetValue(sName);
            }
        }

        public static void Set(string sName, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.subkey))
            {
                key.SetValue(sName, value, kind);
                key.Flush();
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.subkey))
            {
                for (int x = 0; x < arrNames.Length; x++)
                {
                    // Deleting first removes anything the test wrote; only values that existed
                    // before are written back, with their old kinds.
                    key.DeleteValue(arrNames[x], false);
                    if (arrSaved[x] != null) { key.SetValue(arrNames[x], arrSaved[x], arrKinds[x]); }
                }
                key.Flush();
            }
        }
    }

    static class TestUtil
    {
        /// <summary>Runs the message loop until the condition holds or the seconds pass.</summary>
        public static bool Pump(double nSeconds, Func<bool> until)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Example: with 5 seconds and 20 ms sleeps, the loop checks the condition at most
            // about 250 times before giving up.
            while (sw.Elapsed.TotalSeconds < nSeconds)
            {
                // DoEvents delivers pending messages, including Windows Forms timer ticks, so the
                // condition is checked after they have run.
                Application.DoEvents();
                if (until()) { return true; }
                Thread.Sleep(20);
            }
            return false;
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose an unused port; stopping the listener releases it for
            // the test to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return nPort;
        }

        /// <summary>Points the event log at a fresh folder (Mono) and returns a reader of its errors.</summary>
        public static Func<string> FreshEventLog()
        {
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Set for this process only. Each call makes a new GUID folder, so entries from
            // earlier calls are not in it.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + sDir);
            // Only Error entries from the MediaPlayerFree source count; their messages are joined
            // by newlines so Assert.Contains can search them.
            return () => string.Join("\n", new EventLog("Application").Entries.Cast<EventLogEntry>()
                .Where(e => e.Source == "MediaPlayerFree" && e.EntryType == EventLogEntryType.Error)
                .Select(e => e.Message));
        }

        public static ToolStripItem MenuItem(Form1 form, string sMenu, string sItem)
        {
            // Single throws unless exactly one menu and one item carry the given text.
            ToolStripMenuItem menu = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == sMenu);
            return menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == sItem);
        }
    }
}
