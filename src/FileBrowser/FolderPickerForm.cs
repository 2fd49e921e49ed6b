/*
 * Copies the files that the owning ExplorerForm reports as checked into a folder the user picks.
 * The folder box starts with the FSDDrivePath setting. OkButton_Click builds one CopyRequest per
 * file and hands each to Copy. Copy creates the target folder if needed, copies the file, and also
 * copies a folder whose path is the file's full name joined with the text from Strings.Get, when
 * that folder exists. Failures are gathered into one error dialog, and the dialog then closes with
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App.Notifications;
using App.Settings;

namespace FileBrowser
{
    /// <summary>
    /// Picks a destination folder and copies the main window's checked files into it.
    /// </summary>
    public class FolderPickerForm : Form
    {
        private TextBox targetBox;
        private Button browseButton;
        private CheckBox overwriteBox;
        private Button okButton;
        private Button cancelButton;

        public FolderPickerForm()
        {
            InitializeComponent();
            targetBox.Text = AppSettings.Default.FSDDrivePath;
        }

        private void InitializeComponent()
        {
            this.targetBox = new TextBox();
            this.browseButton = new Button();
            this.overwriteBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Copy the checked files to", Location = new Point(12, 12), AutoSize = true });
            this.targetBox.SetBounds(12, 32, 327, 20);
            this.browseButton.Text = "Browse...";
            this.browseButton.SetBounds(345, 30, 75, 23);
            this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
            this.overwriteBox.Text = "Overwrite existing files";
            this.overwriteBox.SetBounds(12, 60, 327, 22);
            this.okButton.Text = "Copy";
            this.okButton.SetBounds(264, 92, 75, 23);
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.SetBounds(345, 92, 75, 23);
            this.Controls.AddRange(new Control[] { this.targetBox, this.browseButton, this.overwriteBox, this.okButton, this.cancelButton });
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(432, 127);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Copy to folder";
            this.ResumeLayout(false);
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = targetBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    targetBox.Text = dialog.SelectedPath;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The form must be shown with an ExplorerForm as its Owner. Any other owner, or none,
            // leaves fileNames null and ends in the warning below.
            ExplorerForm explorer = Owner as ExplorerForm;
            string[] fileNames = explorer == null ? null : explorer.GetCheckedFileNames();
            if (fileNames == null || targetBox.Text == "")
            {
                MessageBoxHelper.ShowSimpleDialog(this, Text, "Nothing to copy.", "Check the files in the list and name the destination folder.", DialogButtons.OK, MessageButtons.Warning);
                return;
            }

            List<string> failures = new List<string>();
            foreach (string fileName in fileNames)
            {
                CopyRequest request = new CopyRequest();
                request.SourceFile = new FileInfo(fileName);
                request.TargetDirectory = new DirectoryInfo(targetBox.Text);
                request.IncludeSubdirectories = true;
                request.OverwriteExisting = overwriteBox.Checked;
                request.Label = request.SourceFile.Name;
                try
                {
                    Copy(request);
                }
                catch (Exception ex)
                {
                    // Each file gets its own try, so one error is recorded as "name: message" and
                    // the loop goes on with the rest.
                    failures.Add(request.Label + ": " + ex.Message);
                }
            }

            // With three checked files of which one failed, the summary reads "1 of 3 files were
            // not copied." and the details hold one line per failure.
            if (failures.Count > 0)
                MessageBoxHelper.ShowSimpleDialog(this, Text, failures.Count + " of " + fileNames.Length + " files were not copied.", string.Join(Environment.NewLine, failures), DialogButtons.OK, MessageButtons.Error);
            // Setting DialogResult closes the modal dialog, also after failures.
            DialogResult = DialogResult.OK;
        }

        private static void Copy(CopyRequest request)
        {
            if (!request.TargetDirectory.Exists)
                request.TargetDirectory.Create();
            // The copy keeps the source file's name. With OverwriteExisting false, an existing
            // file of that name makes CopyTo throw, which lands in the failure list.
            request.SourceFile.CopyTo(Path.Combine(request.TargetDirectory.FullName, request.SourceFile.Name), request.OverwriteExisting);

            // The content's data folder beside the file goes with it, as the delete takes it too.
            DirectoryInfo dataFolder = new DirectoryInfo(request.SourceFile.FullName + Strings.Get(""));
            if (request.IncludeSubdirectories && dataFolder.Exists)
                dataFolder.CopyDirectory(request.TargetDirectory.CreateSubdirectory(dataFolder.Name));
        }
    }
}
