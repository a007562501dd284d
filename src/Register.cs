/*
 * Dialog that asks for an email address twice. On Yes, it stores an auto-register flag and a
 * masked copy of the address in the current user's registry, then posts the address as JSON to the
 * host's registration endpoint. Yes stays disabled until both boxes match and pass a loose address
 * check. Typing and mouse movement anywhere in the dialog reset the owning Form1's full-screen
 * timeout. Errors are logged through that owner when one was given.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MediaPlayerFree
{

    public partial class Register : Form
    {
        /// <summary>
        /// Owner used for logging and timeout resets. It stays null with the other two
        /// constructors, and then Log and ResetTimer do nothing.
        /// </summary>
        private Form1 parent = null;
        public Register()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Centers on the screen rather than on a parent, since this overload has no owner.
        /// </summary>
        public Register( bool bInstall)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
            Init();
        }

        public Register(Form1 parent)
        {
            this.parent = parent;
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Must follow InitializeComponent because it uses the controls. The Yes button starts
        /// disabled, and turning off shortcuts blocks pasting into either box by keyboard or
        /// context menu.
        /// </summary>
        private void Init()
        {
            try
            {
                EnableOK();
                AddMouseMoveHandler(this);
                textBoxEmail1.ShortcutsEnabled = false;
                textBoxEmail2.ShortcutsEnabled = false;
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
            }
        }

        private void SetAutoRegister()
        {
            try
            {
                RegistryKey hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                if (hkcu != null)
                {
                    // Opened writable. If the key is missing, it is created, closed and then
                    // reopened.
                    RegistryKey key = hkcu.OpenSubKey(Form1.subkey, true);
                    if (key == null)
                    {
                        hkcu.CreateSubKey(Form1.subkey)?.Close();
                        key = hkcu.OpenSubKey(Form1.subkey, true);
                    }
                    if (key != null)
                    {
                        key.SetValue("RegisterAuto", true, RegistryValueKind.DWord);
                        // Only the masked address is stored here, while the full text goes in the
                        // upload.
                        key.SetValue("RegisterEmail", ObfuscateEmail( textBoxEmail1.Text), RegistryValueKind.String);
                        key.Close();
                    }
                    
                    hkcu.Close();
                    hkcu.Dispose();
                    hkcu = null;
                }
            }
            catch (Exception) { }
        }

        private void EnableOK()
        {
            try
            {
                bool bEn = false;
                // Blank boxes keep Yes disabled. It is enabled only when both texts match exactly,
                // including case and spaces, and IsValidEmail accepts the first.
                if(textBoxEmail1.Text.Trim()==""|| textBoxEmail2.Text.Trim() == "")
                {
                    bEn = false;
                }else if( textBoxEmail1.Text == textBoxEmail2.Text && IsValidEmail(textBoxEmail1.Text))
                {
                    bEn = true;
                }
                buttonYes.Enabled = bEn;
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
        }

        private bool IsValidEmail(string sEmail)
        {
            try
            {
                sEmail = sEmail.Trim();
                string sChar = "";
                if( sEmail.Length > 0)
                {
                    sChar = sEmail.Substring(sEmail.Length-1, 1);
                }
                if(sEmail.Contains("@") && sEmail.Contains(".") && sEmail.Length >= 5 && sChar != "" && sChar != ".")
                {
                    return true;
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
            return false;
        }


        private void textBoxEmail1_TextChanged(object sender, EventArgs e)
        {
            ResetTimer();
            EnableOK();
        }

        private void textBoxEmail2_TextChanged(object sender, EventArgs e)
        {
            ResetTimer();
            EnableOK();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            try
            {
                SetAutoRegister();
                
                // The upload runs even if the registry write failed, since SetAutoRegister
                // swallows its errors. An upload failure is only logged, and the form still
                // closes.
                string URL = Form1.Host + "/api/install/Register";

                // Template for the request body. ProductNameType is sent as a fixed value.
                StringBuilder sb = new StringBuilder("{\"sEmail\":\"@EMAIL\",\"bRegister\":true,\"ProductNameType\":22}");
                // The address is escaped as a JSON string, so a quote or backslash in it stays text.
                sb.Replace("@EMAIL", HttpUtility.JavaScriptStringEncode(textBoxEmail1.Text));

                using (var client = new WebClient())
                {
                    client.UploadString(URL, "POST", sb.ToString());
                }
            }
            catch (Exception ex){Log(ex.ToString(), EventLogEntryType.Error);}
            Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            Close();
        }



        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the owner's full-screen timeout from expiring while the user works in the dialog.
        /// </summary>
        private void ResetTimer()
        {
            try
            {
                if (parent != null)
                {
                    parent.ResetFullScreenTimeout();
                }
            }
            catch (Exception ex)
            {
                if (parent != null)
                {
                    parent.Log(ex.ToString(), EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Hooks MouseMove on the control and recursively on all its children, because a child's
        /// mouse events don't reach its parent. Controls added later aren't hooked.
        /// </summary>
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
            catch (Exception ex)
            {
                if(parent != null)
                {
                    parent.Log(ex.ToString(), EventLogEntryType.Error);
                }
            }
                
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            ResetTimer();
        }

        private void Log(string sEvent, EventLogEntryType type)
        {
            if(parent != null)
            {
                parent.Log(sEvent, type);
            }
        }

        private string ObfuscateEmail(string sEmail)
        {
            try
            {
                string[] arrEmail = sEmail.Split('@');
                if(arrEmail!=null && arrEmail.Length > 1)
                {
                    string sUser = arrEmail[0];
                    int nVisible = Math.Min(sUser.Length, 2);
                    string sMaskedUser = sUser.Substring(0, nVisible) + (new string('*', (sUser.Length - nVisible)));

                    string sDn = arrEmail[1];
                    int iDom = sDn.LastIndexOf(".");
                    if (iDom > 0)
                    {
                        string sDomain = sDn.Substring(0, iDom);
                        string sTld = sDn.Substring(iDom + 1);
                        nVisible = Math.Min(sDomain.Length, 2);
                        string sMaskedDn = sDomain.Substring(0, nVisible) + (new string('*', (sDomain.Length - nVisible))) + "." + sTld;
                        return sMaskedUser + "@" + sMaskedDn;
                    }
                }
            }
            catch (Exception ex) { Log(ex.ToString(), EventLogEntryType.Error); }
            return "*@**.***";
        }


        private void Register_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void Register_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
