/*
 * Shows the saved FTPserver setting in a box. A click on OK stores the box's text with the
 * surrounding white space trimmed and saves the settings, and both buttons close the dialog
 * through their DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Settings;

namespace FileBrowser
{
    /// <summary>
    /// Edits the FTP server setting, which the About window's website link reads; OK saves it.
    /// </summary>
    public class FtpSetupForm : Form
    {
        private TextBox serverBox;
        private Button okButton;
        private Button cancelButton;

        public FtpSetupForm()
        {
            InitializeComponent();
            serverBox.Text = AppSettings.Default.FTPserver;
        }

        private void InitializeComponent()
        {
            this.serverBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "FTP server", Location = new Point(12, 15), AutoSize = true });
            this.serverBox.SetBounds(120, 12, 300, 20);
            this.okButton.Text = "OK";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.SetBounds(264, 44, 75, 23);
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.SetBounds(345, 44, 75, 23);
            this.Controls.AddRange(new Control[] { this.serverBox, this.okButton, this.cancelButton });
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(432, 79);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FTP server";
            this.ResumeLayout(false);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            AppSettings.Default.FTPserver = serverBox.Text.Trim();
            AppSettings.Default.Save();
        }
    }
}
