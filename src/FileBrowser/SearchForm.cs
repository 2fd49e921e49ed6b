/*
 * Code behind an informational dialog. On load, it resizes the fonts to match the system
 * message-box font, and it enables the website link only when the FTP server setting is set.
 * Clicking the link tries to open that host in a browser, and any failure is shown in an error
 * dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using App.Notifications;
using App.Settings;
namespace FileBrowser
{
    public partial class SearchForm : Form
    {
        public SearchForm()
        {
            // This call is required because I use the designer.
            InitializeComponent();
        }

        private void AboutBox1_Load(object sender, EventArgs e)
        {
            // Dynamically adjust font and form sizes to better handle non-standard display sizes
            foreach (Control c in this.Controls)
            {
                Font oldFont = c.Font;
                float newSize = c.Font.Size;

                // update Font size
                if (c.Tag == null)
                {
                    // Controls with no Tag take the message-box font size. Tagged controls keep
                    // their own size, but every control gets the message-box font family and keeps
                    // its style.
                    newSize = SystemFonts.MessageBoxFont.Size;
                }
                c.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, newSize, oldFont.Style);
            }

            // When the setting is empty, the link stays disabled, as the designer set it, and has
            // no click handler.
            if (AppSettings.Default.FTPserver != "")
            {
                this.Website.Click += new EventHandler(this.Website_Click);
                this.Website.Text = "Visit our website";
                this.Website.Enabled = true;
            }
        }

        private void Website_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start is given the host with an http scheme prefixed.
                System.Diagnostics.Process.Start("http://" + AppSettings.Default.FTPserver);
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is added to the message.
                MessageBoxHelper.ShowSimpleDialog(this, "", "System Exception", "Unexpected Error!", "Please check internet connection " + ex.ToString(), "", "", DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
            }
        }
    }
}
