using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace MediaPlayerFree
{
    public partial class Form1 : Form
    {
        public static string subkey = @"Software\MediaPlayerFree";
        public static string Host = ConfigurationManager.AppSettings["Host"];

        private int nSeconds = 0;
        private bool bTest = false;

        public Form1(int nSeconds, int nVolume, bool bTest)
        {
            InitializeComponent();
            this.nSeconds = nSeconds;
            this.bTest = bTest;
            try
            {
                trackBarVolume.Value = nVolume;
                AddMouseMoveHandler(this);
                ResetFullScreenTimeout();
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
            }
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
                timerFullScreen.Stop();
                if (nSeconds > 0)
                {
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
                timerFullScreen.Stop();
                if (bTest)
                {
                    Close();
                    return;
                }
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
                EventLog.WriteEntry("MediaPlayerFree", sEvent, type);
            }
            catch (Exception) { }
        }
    }
}
