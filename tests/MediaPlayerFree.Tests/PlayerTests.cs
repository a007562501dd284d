/*
 * Exercises the player end to end. Two tests launch the built MediaPlayerFree.exe under mono with
 * command-line arguments and judge it by exit code and elapsed time; the rest build Form1
 * in-process and drive it through its menu, its timer and the Register dialog. Several tests
 * change shared state and put it back afterwards: the opt-in registry values, the Menu.xml beside
 * the tests, the static Form1.Host and the event-log location. This relies on the non-parallel run
 * set in TestUtil. Timer-driven behaviour is observed by pumping the message loop rather than by
 * sleeping.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MediaPlayerFree.Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// The test output folder, where MediaPlayerFree.exe and Menu.xml are expected to sit.
        /// </summary>
        static readonly string sDir = AppDomain.CurrentDomain.BaseDirectory;

        static Process Start(string sArgs)
        {
            // The exe path is quoted so a folder with spaces stays one argument. UseShellExecute
            // false starts mono directly, so the Process handle reports its exit code.
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(sDir, "MediaPlayerFree.exe") + "\" " + sArgs) { UseShellExecute = false });
        }

        [Fact]
        public void TestRunOpensWindowAndEndsByItself()
        {
            // Timing starts before launch, so the check below shows the window stayed open for at
            // least the one-second timeout.
            Stopwatch sw = Stopwatch.StartNew();
            using (Process process = Start("test seconds 1 volume 250"))
            {
                // WaitForExit returns false if the process is still running after 30 seconds; that
                // fails the test instead of hanging it.
                Assert.True(process.WaitForExit(30000));
                Assert.Equal(0, process.ExitCode);
            }
            Assert.True(sw.Elapsed.TotalSeconds >= 1);
        }

        [Fact]
        public void RegisterWhenAlreadyOptedInEndsAtOnce()
        {
            using (new RegistryScope())
            {
                // Stored as a DWord 1 before launch, so the process starts already opted in.
                RegistryScope.Set("RegisterAuto", 1, RegistryValueKind.DWord);
                using (Process process = Start("register"))
                {
                    bool bExited = process.WaitForExit(10000);
                    // A process still running after ten seconds is killed so it does not outlive
                    // the test.
                    if (!bExited) { process.Kill(); }
                    Assert.True(bExited);
                    Assert.Equal(0, process.ExitCode);
                }
            }
        }

        [Fact]
        public void TimeoutGoesFullScreenAndResetRestoresNormalWindow()
        {
            // The second form has zero seconds, so its countdown never starts and it serves as the
            // control case.
            using (Form1 form = new Form1(1, 40, false))
            using (Form1 formNoTimeout = new Form1(0, 0, false))
            {
                form.Show();
                formNoTimeout.Show();
                Assert.Equal(40, form.Controls.OfType<TrackBar>().Single().Value);
                // The one-second tick only fires while messages are processed, so Pump runs the
                // loop for up to five seconds.
                Assert.True(TestUtil.Pump(5, () => form.FormBorderStyle == FormBorderStyle.None));
                Assert.Equal(FormBorderStyle.Sizable, formNoTimeout.FormBorderStyle);

                // Called directly, it restores the border synchronously, so no pumping is needed
                // before the check.
                form.ResetFullScreenTimeout();
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
            }
        }

        [Fact]
        public void MenuFollowsOrderAndUnreadableFileOpensWithoutMenus()
        {
            string sFile = Path.Combine(sDir, "Menu.xml");
            // The shipped menu is kept in memory and written back in finally, because later tests
            // click Player, Register and Exit from it.
            string sShipped = File.ReadAllText(sFile);
            Func<string> errors = TestUtil.FreshEventLog();
            try
            {
                File.WriteAllText(sFile, "<ArrayOfPlayerMenu>"
                    + "<PlayerMenu><Name>B</Name><items>"
                    + "<PlayerSubMenu><Name>Y</Name><Order>2</Order></PlayerSubMenu>"
                    + "<PlayerSubMenu><Name>X</Name><Order>1</Order></PlayerSubMenu>"
                    + "</items><Order>2</Order></PlayerMenu>"
                    + "<PlayerMenu><Name>A</Name><Order>1</Order></PlayerMenu></ArrayOfPlayerMenu>");
                // The form is never shown; the constructor alone builds the menu bar.
                using (Form1 form = new Form1(0, 0, false))
                {
                    ToolStripMenuItem[] arrMenus = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToArray();
                    Assert.Equal(new[] { "A", "B" }, arrMenus.Select(m => m.Text));
                    Assert.Equal(new[] { "X", "Y" }, arrMenus[1].DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                }

                // Unparsable content makes LoadMenu log an InvalidOperationException and leave the
                // bar empty.
                File.WriteAllText(sFile, "not xml");
                using (Form1 form = new Form1(0, 0, false))
                {
                    Assert.Empty(form.MainMenuStrip.Items);
                }
                Assert.Contains("InvalidOperationException", errors());
            }
            finally
            {
                File.WriteAllText(sFile, sShipped);
            }
        }

        /// <summary>
        /// Clicks Player/Register in the shipped menu and hands the open dialog to the action.
        /// </summary>
        static void WithRegisterFromMenu(Form1 form, Action<Register> action)
        {
            // Created before the click because ShowDialog blocks PerformClick inside a modal loop,
            // and that loop still delivers this timer's ticks.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Register register = Application.OpenForms.OfType<Register>().FirstOrDefault();
                // The dialog may not be open yet on the first tick, so the timer keeps polling
                // every 100 ms.
                if (register == null) { return; }
                // Stopped before the action so the action runs only once, even if it pumps
                // messages.
                timer.Stop();
                action(register);
                // Closing the dialog ends ShowDialog, which lets PerformClick below return.
                register.Close();
            };
            timer.Start();
            TestUtil.MenuItem(form, "Player", "Register").PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void RegisterItemOpensDialogOverPlayerAndTypingPostponesTimeout()
        {
            // A one-second timeout lets the window reach full screen before the dialog opens.
            using (Form1 form = new Form1(1, 0, false))
            {
                form.Show();
                Assert.Equal(new[] { "Register", "Exit" }, ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems
                    .Cast<ToolStripItem>().Select(i => i.Text));
                Assert.True(TestUtil.Pump(5, () => form.FormBorderStyle == FormBorderStyle.None));
                Form owner = null;
                FormBorderStyle borderAfterTyping = FormBorderStyle.None;
                WithRegisterFromMenu(form, register =>
                {
                    owner = register.Owner;
                    // The assertion below expects typing in the dialog to bring the owner back to
                    // its normal border.
                    register.Controls["textBoxEmail1"].Text = "a";
                    borderAfterTyping = form.FormBorderStyle;
                });
                Assert.Same(form, owner);
                Assert.Equal(FormBorderStyle.Sizable, borderAfterTyping);
            }
        }

        [Fact]
        public void YesWithServerUnreachableStoresOptInAndLogsError()
        {
            string sHost = Form1.Host;
            Func<string> errors = TestUtil.FreshEventLog();
            using (new RegistryScope())
            using (Form1 form = new Form1(0, 0, false))
            {
                // A port that was free a moment ago has no listener, so the post to it fails to
                // connect.
                Form1.Host = "http://localhost:" + TestUtil.FreePort();
                form.Show();
                WithRegisterFromMenu(form, register =>
                {
                    register.Controls["textBoxEmail1"].Text = "jo@example.com";
                    register.Controls["textBoxEmail2"].Text = "jo@example.com";
                    ((Button)register.Controls["buttonYes"]).PerformClick();
                });
                Form1.Host = sHost;
                // The opt-in is expected to be stored even though the post failed.
                Assert.Equal(1, RegistryScope.Get("RegisterAuto"));
                Assert.Contains("WebException", errors());
            }
        }

        [Fact]
        public void ExitItemClosesPlayer()
        {
            Form1 form = new Form1(0, 0, false);
            form.Show();
            TestUtil.MenuItem(form, "Player", "Exit").PerformClick();
            // Close on a shown, non-modal form disposes it, so no using is needed here.
            Assert.True(form.IsDisposed);
        }
    }
}
