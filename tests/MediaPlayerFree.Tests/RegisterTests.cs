/*
 * Tests the Register dialog on its own, built with the true argument and driven through its named
 * controls. One theory checks when Yes is enabled. Another runs a local HttpListener on a free
 * port as Form1.Host and checks the posted JSON body, the stored opt-in and the masked address.
 * The last test checks that No stores nothing.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace MediaPlayerFree.Tests
{
    public class RegisterTests
    {
        [Theory]
        [InlineData("", "jo@example.com", false)]
        [InlineData("jo@example.com", "jo@example.org", false)]
        [InlineData("jo.example.com", "jo.example.com", false)]
        [InlineData("jo@example", "jo@example", false)]
        [InlineData("@e.c", "@e.c", false)]
        [InlineData("jo@example.", "jo@example.", false)]
        [InlineData("a@e.c", "a@e.c", true)]
        public void YesEnabledOnlyForTwoEqualValidAddresses(string sEmail1, string sEmail2, bool bEnabled)
        {
            using (Register register = new Register(true))
            {
                register.Controls["textBoxEmail1"].Text = sEmail1;
                register.Controls["textBoxEmail2"].Text = sEmail2;
                Assert.Equal(bEnabled, register.Controls["buttonYes"].Enabled);
            }
        }

        [Theory]
        [InlineData("jo.doe@example.com", "jo.doe@example.com")]
        [InlineData("jo\"x\\y@example.com", "jo\\\"x\\\\y@example.com")]
        public void YesStoresMaskedOptInPostsAddressAndCloses(string sEmail, string sJsonEmail)
        {
            string sHost = Form1.Host;
            // Set before the listener and the dialog are created, so both use the same address.
            Form1.Host = "http://localhost:" + TestUtil.FreePort();
            using (new RegistryScope())
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(Form1.Host + "/");
                listener.Start();
                // Accepts exactly one request on a worker thread, since the click below blocks the
                // test thread. The result joins method, path and body so a single comparison
                // checks all three.
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string sBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + sBody;
                });
                Register register = new Register(true);
                register.Show();
                register.Controls["textBoxEmail1"].Text = sEmail;
                register.Controls["textBoxEmail2"].Text = sEmail;
                ((Button)register.Controls["buttonYes"]).PerformClick();
                // Restored right after the click, before any assertion can throw.
                Form1.Host = sHost;

                Assert.True(register.IsDisposed);
                Assert.True(received.Wait(10000));
                Assert.Equal("POST /api/install/Register {\"sEmail\":\"" + sJsonEmail + "\",\"bRegister\":true,\"ProductNameType\":22}", received.Result);
                Assert.Equal(1, RegistryScope.Get("RegisterAuto"));
                // Expected masking: jo.doe keeps jo plus four stars and example keeps ex plus five
                // stars, while the @ and .com stay as they are.
                Assert.Equal("jo****@ex*****.com", RegistryScope.Get("RegisterEmail"));
            }
        }

        [Fact]
        public void NoClosesAndStoresNothing()
        {
            using (new RegistryScope())
            {
                Register register = new Register(true);
                register.Show();
                register.Controls["textBoxEmail1"].Text = "jo@example.com";
                // Both boxes hold a valid, matching address, so the No choice is the only reason
                // nothing gets stored.
                register.Controls["textBoxEmail2"].Text = "jo@example.com";
                ((Button)register.Controls["buttonNo"]).PerformClick();

                Assert.True(register.IsDisposed);
                Assert.Null(RegistryScope.Get("RegisterAuto"));
                Assert.Null(RegistryScope.Get("RegisterEmail"));
            }
        }
    }
}
