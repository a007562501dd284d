/*
 * Runs the player window. The constructor applies the volume, builds the menu bar from Menu.xml,
 * hooks mouse movement on every control and starts a countdown; when the countdown elapses the
 * window turns borderless and maximized. Any key press (KeyPreview lets the form see keys first)
 * or mouse move calls ResetFullScreenTimeout, which restores a full-screen window and restarts the
 * countdown, so the timer, the border style and nSeconds are the shared state. Menu clicks are
 * dispatched by item text, either to the Register dialog or to closing the window. Failures are
 * written to the event log instead of being thrown.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MediaPlayerFree
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Registry path under the current user; the tests read and write the opt-in values
        /// RegisterAuto and RegisterEmail beneath it.
        /// </summary>
        public static string subkey = @"Software\MediaPlayerFree";
        /// <summary>
        /// Read from app settings once, when the class is first used. It is a writable static, so
        /// the tests point it at a local port and then put it back.
        /// </summary>
        public static string Host = ConfigurationManager.AppSettings["Host"];

        /// <summary>
        /// Seconds of idleness before full screen; zero or less turns the countdown off.
        /// </summary>
        private int nSeconds = 0;
        /// <summary>
        /// When set, the first timeout closes the window instead of going full screen.
        /// </summary>
        private bool bTest = false;

        public Form1(int nSeconds, int nVolume, bool bTest)
        {
            InitializeComponent();
            this.nSeconds = nSeconds;
            this.bTest = bTest;
            // All setup steps share one try, so a step that throws skips the steps after it and
            // leaves only an event-log entry.
            try
            {
                trackBarVolume.Value = nVolume;
                LoadMenu();
                // Called with the form itself, so the form and every child control present at this
                // point get the handler.
                AddMouseMoveHandler(this);
                ResetFullScreenTimeout();
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Builds the menu bar from Menu.xml beside the program, menus and their items sorted by
        /// Order; without a readable file the window has no menus.
        /// </summary>
        private void LoadMenu()
        {
            try
            {
                // Resolved against the program's folder rather than the working folder, so
                // starting the player from elsewhere still finds the file.
                string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Menu.xml");
                PlayerMenu[] arrMenu;
                using (FileStream fs = File.OpenRead(sFile))
                {
                    // Bad XML makes the serializer throw InvalidOperationException, which the
                    // catch logs; a missing file throws from OpenRead instead.
                    arrMenu = (PlayerMenu[])new XmlSerializer(typeof(PlayerMenu[])).Deserialize(fs);
                }
                // Example: menus B (Order 2, items Y with 2 and X with 1) and A (Order 1) come out
                // as A then B, with B holding X then Y.
                Array.Sort(arrMenu, new SortMenu());
                foreach (PlayerMenu menu in arrMenu)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(menu.Name);
                    // A menu without items still goes on the bar, with an empty drop-down.
                    if (menu.items != null)
                    {
                        Array.Sort(menu.items, new SortSubMenu());
                        foreach (PlayerSubMenu sub in menu.items)
                        {
                            // Every item shares one click handler, which tells the items apart
                            // only by their text.
                            item.DropDownItems.Add(sub.Name, null, menuItem_Click);
                        }
                    }
                    menuStrip1.Items.Add(item);
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Texts other than Register and Exit match no case and do nothing.
                switch (((ToolStripItem)sender).Text)
                {
                    case "Register":
                        // Shown modally with this form as owner; the using disposes the dialog
                        // once ShowDialog returns.
                        using (Register register = new Register(this))
                        {
                            register.ShowDialog(this);
                        }
                        break;
                    case "Exit":
                        Close();
                        break;
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        /// <summary>
        /// A full-screen window first returns to its normal border and size, then the countdown
        /// to full screen starts again; with no seconds set there is no countdown.
        /// </summary>
        public void ResetFullScreenTimeout()
        {
            try
            {
                if (FormBorderStyle == FormBorderStyle.None)
                {
                    FormBorderStyle = FormBorderStyle.Sizable;
                    WindowState = FormWindowState.Normal;
                }
                // Stopping before setting Interval makes the countdown start again from zero on
                // every call.
                timerFullScreen.Stop();
                if (nSeconds > 0)
                {
                    // Example: 5 seconds gives an Interval of 5000 ms.
                    timerFullScreen.Interval = nSeconds * 1000;
                    timerFullScreen.Start();
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        /// <summary>
        /// In test mode the timeout closes the window, so a test run ends by itself.
        /// </summary>
        private void timerFullScreen_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so each countdown fires only once; only ResetFullScreenTimeout
                // starts it again.
                timerFullScreen.Stop();
                if (bTest)
                {
                    Close();
                    return;
                }
                // The next key press or mouse move undoes both changes through
                // ResetFullScreenTimeout.
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            ResetFullScreenTimeout();
        }

        private void AddMouseMoveHandler(Control c)
        {
            try
            {
                // Mouse events go to the control under the pointer, not to its parent. Each child
                // therefore needs its own handler for movement anywhere in the window to reset the
                // countdown.
                c.MouseMove += new MouseEventHandler(this.OnMouseMove);
                if (c.Controls.Count > 0)
                {
                    foreach (Control ctrl in c.Controls)
                    {
                        AddMouseMoveHandler(ctrl);
                    }
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            ResetFullScreenTimeout();
        }

        public void Log(string sEvent, EventLogEntryType type)
        {
            try
            {
                // Writes under the source name MediaPlayerFree, which is the name the tests filter
                // on. A failure to write is swallowed, so logging never throws into its callers.
                EventLog.WriteEntry("MediaPlayerFree", sEvent, type);
            }
            catch (Exception) { }
        }
    }
}
