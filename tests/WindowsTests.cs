/*
 * Drives ExplorerForm's menu entries and the windows they open on the shared UI thread, then
 * checks what ends up in AppSettings.Default and on disk. Each window is answered by a handler
 * armed with Ui.WhenShown before the menu click or ShowDialog call that opens it. The tests work
 * on temp folders and real settings. Where they change FSDDrivePath, UseXBUC or FTPserver, they
 * reset them at the end.
 */
using System.IO;
using System.Windows.Forms;
using App.Settings;
using Xunit;

namespace FileBrowser.Tests
{
    public class WindowsTests
    {
        [Fact]
        public void SettingsAreSavedOnOkAndLeftAsTheyWereOnCancel()
        {
            Ui.Run(() =>
            {
                string drive = ExplorerFormTests.TempFolder();
                ExplorerForm form = ExplorerFormTests.Open(ExplorerFormTests.TempFolder());
                Ui.WhenShown<SettingsForm>(f =>
                {
                    Ui.Field<TextBox>(f, "drivePathBox").Text = drive;
                    Ui.Field<CheckBox>(f, "useXBUCBox").Checked = true;
                    Ui.Click(f, "okButton");
                });
                ExplorerFormTests.Menu(form, "Settings...").PerformClick();
                // Reloaded first, so the asserts check the stored values rather than ones only
                // held in memory.
                AppSettings.Default.Reload();
                Assert.Equal(drive, AppSettings.Default.FSDDrivePath);
                Assert.True(AppSettings.Default.UseXBUC);
                Assert.True(form.Visible);

                Ui.WhenShown<SettingsForm>(f =>
                {
                    Ui.Field<TextBox>(f, "drivePathBox").Text = "/elsewhere";
                    Ui.Click(f, "cancelButton");
                });
                // Preferences... opens a SettingsForm as well. Cancel must leave the path as the
                // first dialog saved it, even though the box was edited.
                ExplorerFormTests.Menu(form, "Preferences...").PerformClick();
                AppSettings.Default.Reload();
                Assert.Equal(drive, AppSettings.Default.FSDDrivePath);
                // Cleared and saved so these values do not carry over into later tests or runs.
                AppSettings.Default.FSDDrivePath = "";
                AppSettings.Default.UseXBUC = false;
                AppSettings.Default.Save();
            });
        }

        [Fact]
        public void FtpServerSettingActivatesTheAboutWindowsWebsiteLink()
        {
            Ui.Run(() =>
            {
                ExplorerForm form = ExplorerFormTests.Open(ExplorerFormTests.TempFolder());
                Ui.WhenShown<FtpSetupForm>(f =>
                {
                    Ui.Field<TextBox>(f, "serverBox").Text = "ftp.example.org";
                    Ui.Click(f, "okButton");
                });
                ExplorerFormTests.Menu(form, "FTP server...").PerformClick();
                Assert.Equal("ftp.example.org", AppSettings.Default.FTPserver);

                bool linkEnabled = false;
                // The About entry opens a SearchForm. The link's state is read inside the dialog,
                // and the form is closed to end its modal loop.
                Ui.WhenShown<SearchForm>(f => { linkEnabled = Ui.Field<LinkLabel>(f, "Website").Enabled; f.Close(); });
                ExplorerFormTests.Menu(form, "About").PerformClick();
                Assert.True(linkEnabled);
                AppSettings.Default.FTPserver = "";
                AppSettings.Default.Save();
            });
        }

        [Fact]
        public void CheckedFilesAreCopiedAndAnExistingFileIsKeptUnlessOverwriteIsChosen()
        {
            Ui.Run(() =>
            {
                string source = ExplorerFormTests.TempFolder();
                string target = ExplorerFormTests.TempFolder();
                File.WriteAllText(Path.Combine(source, "one.bin"), "new");
                File.WriteAllText(Path.Combine(source, "two.bin"), "two");
                File.WriteAllText(Path.Combine(target, "one.bin"), "old");
                AppSettings.Default.FSDDrivePath = target;
                ExplorerForm form = ExplorerFormTests.Open(source);
                ExplorerFormTests.AddItem(form, Path.Combine(source, "one.bin"), "A", "1").Checked = true;
                ExplorerFormTests.AddItem(form, Path.Combine(source, "two.bin"), "B", "1").Checked = true;
                // DialogsAnswered counts across all tests, so the value before copying is kept for
                // comparison.
                int answered = Ui.DialogsAnswered;

                // Shown as OnPickFolderClick shows it, with the main window as its owner
                Ui.WhenShown<FolderPickerForm>(f =>
                {
                    // The target box starts out holding FSDDrivePath, which was set above to the
                    // target folder.
                    Assert.Equal(target, Ui.Field<TextBox>(f, "targetBox").Text);
                    Ui.Click(f, "okButton");
                });
                new FolderPickerForm().ShowDialog(form);
                Assert.Equal("two", File.ReadAllText(Path.Combine(target, "two.bin")));
                Assert.Equal("old", File.ReadAllText(Path.Combine(target, "one.bin")));
                // Exactly one MessageDialog was shown and answered by Run's default answerer,
                // which clicks the button named by Ui.Answer. Even so, one.bin kept its old
                // contents.
                Assert.Equal(answered + 1, Ui.DialogsAnswered);

                Ui.WhenShown<FolderPickerForm>(f =>
                {
                    // With overwriteBox checked, the existing one.bin must be replaced by the
                    // source's copy.
                    Ui.Field<CheckBox>(f, "overwriteBox").Checked = true;
                    Ui.Click(f, "okButton");
                });
                new FolderPickerForm().ShowDialog(form);
                Assert.Equal("new", File.ReadAllText(Path.Combine(target, "one.bin")));
                AppSettings.Default.FSDDrivePath = "";
            });
        }
    }
}
