/*
 * Drives MessageBoxHelper's three dialog kinds on the shared UI thread and answers each
 * MessageDialog from inside it, checking both what the dialog shows and what the caller gets back.
 * Each test first clears BeforeShow, so the default answerer that Ui.Run installs cannot click a
 * button before the test's own handler does. Every handler is armed with Ui.WhenShown before the
 * Show call, because its timer only ticks once the dialog's modal loop is running.
 */
using System.Windows.Forms;
using App.Notifications;
using Xunit;

namespace FileBrowser.Tests
{
    public class MessageBoxHelperTests
    {
        [Fact]
        public void SimpleDialogShowsItsTextsAndReturnsTheButtonPressed()
        {
            Ui.Run(() =>
            {
                MessageBoxHelper.BeforeShow = null;
                Ui.WhenShown<MessageDialog>(d =>
                {
                    Assert.Equal("Title", d.Text);
                    Assert.Equal("Instruction", Ui.Field<Label>(d, "captionLabel").Text);
                    // Content and details both end up in the one messageBox text, so each is
                    // checked with Contains rather than Equal.
                    Assert.Contains("Content", d.messageBox.Text);
                    Assert.Contains("Details", d.messageBox.Text);
                    Assert.True(Ui.Field<Button>(d, "yesButton").Visible);
                    Assert.False(Ui.Field<Button>(d, "okButton").Visible);
                    // Ticked inside the dialog, then read back after it closes through the static
                    // VerificationChecked.
                    Ui.Field<CheckBox>(d, "verificationCheckBox").Checked = true;
                    Ui.Click(d, "noButton");
                });
                DialogResult result = MessageBoxHelper.ShowSimpleDialog(null, "Title", "Instruction", "Content", "Details", "Footer", "Check", DialogButtons.YesNo, MessageButtons.Warning, MessageButtons.Information);
                Assert.Equal(DialogResult.No, result);
                Assert.True(MessageBoxHelper.VerificationChecked);

                // This shorter overload takes no details, footer or verification text, and
                // pressing Cancel must give DialogResult.Cancel.
                Ui.WhenShown<MessageDialog>(d => Ui.Click(d, "cancelButton"));
                Assert.Equal(DialogResult.Cancel, MessageBoxHelper.ShowSimpleDialog(null, "Title", "Instruction", "Content", DialogButtons.OKCancel, MessageButtons.None));
            });
        }

        [Fact]
        public void IndexedDialogReturnsTheRadioButtonChosenOrMinusOneWhenCancelled()
        {
            Ui.Run(() =>
            {
                MessageBoxHelper.BeforeShow = null;
                Ui.WhenShown<MessageDialog>(d =>
                {
                    RadioButton[] radios = Ui.Field<System.Collections.Generic.List<RadioButton>>(d, "radioButtonList").ToArray();
                    Assert.Equal(new[] { "One", "Two", "Three" }, System.Array.ConvertAll(radios, r => r.Text));
                    // The first radio button starts checked. Choosing the third must give 2, a
                    // zero-based index in the order of the pipe-separated text.
                    Assert.True(radios[0].Checked);
                    radios[2].Checked = true;
                    Ui.Click(d, "okButton");
                });
                Assert.Equal(2, MessageBoxHelper.ShowIndexedDialog("Title", "Pick one", "Text", "One|Two|Three"));

                Ui.WhenShown<MessageDialog>(d => Ui.Click(d, "cancelButton"));
                // Cancelling gives -1 instead of an index.
                Assert.Equal(-1, MessageBoxHelper.ShowIndexedDialog("Title", "Pick one", "Text", "One|Two|Three"));
            });
        }

        [Fact]
        public void CommandChoiceReturnsTheCommandPressedOrMinusOneWhenCancelled()
        {
            Ui.Run(() =>
            {
                MessageBoxHelper.BeforeShow = null;
                Ui.WhenShown<MessageDialog>(d =>
                {
                    // Command buttons are looked up among the dialog's direct controls by their
                    // text. Move is the second entry of Copy|Move|Skip, so 1 is expected.
                    foreach (Control control in d.Controls)
                        if (control is Button && control.Text == "Move")
                            ((Button)control).PerformClick();
                });
                Assert.Equal(1, MessageBoxHelper.ShowCommandChoice("Title", "What now?", "Text", "Copy|Move|Skip", true));

                Ui.WhenShown<MessageDialog>(d => Ui.Click(d, "cancelButton"));
                Assert.Equal(-1, MessageBoxHelper.ShowCommandChoice("Title", "What now?", "Text", "Copy|Move|Skip", true));
            });
        }
    }
}
