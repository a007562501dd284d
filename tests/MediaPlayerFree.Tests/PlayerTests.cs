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
        static readonly string sDir = AppDomain.CurrentDomain.BaseDirectory;

        static Process Start(string sArgs)
        {
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(sDir, "MediaPlayerFree.exe") + "\" " + sArgs) { UseShellExecute = false });
        }

        [Fact]
        public void TestRunOpensWindowAndEndsByItself()
        {
            Stopwatch sw = Stopwatch.StartNew();
            using (Process process = Start("test seconds 1 volume 250"))
            {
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
                RegistryScope.Set("RegisterAuto", 1, RegistryValueKind.DWord);
                using (Process process = Start("register"))
                {
                    bool bExited = process.WaitForExit(10000);
                    if (!bExited) { process.Kill(); }
                    Assert.True(bExited);
                    Assert.Equal(0, process.ExitCode);
                }
            }
        }

        [Fact]
        public void TimeoutGoesFullScreenAndResetRestoresNormalWindow()
        {
            using (Form1 form = new Form1(1, 40, false))
            using (Form1 formNoTimeout = new Form1(0, 0, false))
            {
                form.Show();
                formNoTimeout.Show();
                Assert.Equal(40, form.Controls.OfType<TrackBar>().Single().Value);
                Assert.True(TestUtil.Pump(5, () => form.FormBorderStyle == FormBorderStyle.None));
                Assert.Equal(FormBorderStyle.Sizable, formNoTimeout.FormBorderStyle);

                form.ResetFullScreenTimeout();
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
            }
        }

    }
}
