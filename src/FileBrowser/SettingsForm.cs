/*
 * Loads five user settings into the dialog's boxes when the form is built. It writes all five back
 * and saves them only when OK is clicked. Cancel has no handler, so the stored values stay as they
 * were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Settings;

namespace FileBrowser
{
    /// <summary>
    /// Edits the settings the user keeps between runs; OK saves them, Cancel leaves them as they were.
    /// </summary>
    public class SettingsForm : Form
    {
        private TextBox drivePathBox;
        private TextBox homePathBox;
        private CheckBox loadAtStartupBox;
        private CheckBox useJQEBox;
        private CheckBox useXBUCBox;
        private Button okButton;
        private Button cancelButton;

        public SettingsForm()
        {
            InitializeComponent();
            drivePathBox.Text = AppSettings.Default.FSDDrivePath;
            homePathBox.Text = AppSettings.Default.HomePath;
            loadAtStartupBox.Checked = AppSettings.Default.LoadFilesAtStartup;
            useJQEBox.Checked = AppSettings.Default.UseJQE;
            useXBUCBox.Checked = AppSettings.Default.UseXBUC;
        }

        private void InitializeComponent()
        {
            this.drivePathBox = new TextBox();
            this.homePathBox = new TextBox();
            this.loadAtStartupBox = new CheckBox();
            this.useJQEBox = new CheckBox();
            this.useXBUCBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Drive folder", Location = new Point(12, 15), AutoSize = true });
            this.drivePathBox.SetBounds(120, 12, 300, 20);
            this.Controls.Add(new Label { Text = "Home folder", Location = new Point(12, 41), AutoSize = true });
            this.homePathBox.SetBounds(120, 38, 300, 20);
            this.loadAtStartupBox.Text = "Load the home folder's files at start-up";
            this.loadAtStartupBox.SetBounds(12, 66, 408, 22);
            this.useJQEBox.Text = "Look up media IDs with service JQE";
            this.useJQEBox.SetBounds(12, 90, 408, 22);
            this.useXBUCBox.Text = "Look up media IDs with service XBUC";
            this.useXBUCBox.SetBounds(12, 114, 408, 22);
            this.okButton.Text = "OK";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.SetBounds(264, 146, 75, 23);
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.SetBounds(345, 146, 75, 23);
            this.Controls.AddRange(new Control[] { this.drivePathBox, this.homePathBox, this.loadAtStartupBox, this.useJQEBox, this.useXBUCBox, this.okButton, this.cancelButton });
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(432, 181);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The two paths are stored exactly as typed, without the trimming the FTP setting gets.
        /// Save comes after all five assignments so they are stored together.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            AppSettings.Default.FSDDrivePath = drivePathBox.Text;
            AppSettings.Default.HomePath = homePathBox.Text;
            AppSettings.Default.LoadFilesAtStartup = loadAtStartupBox.Checked;
            AppSettings.Default.UseJQE = useJQEBox.Checked;
            AppSettings.Default.UseXBUC = useXBUCBox.Checked;
            AppSettings.Default.Save();
        }
    }
}
