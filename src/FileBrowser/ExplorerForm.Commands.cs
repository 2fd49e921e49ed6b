/*
 * Handles the explorer window's menu, button, list, tree and splitter events. Most handlers first
 * check suppressEvents and do nothing while it is set, and the tree collapse handler cancels the
 * collapse instead. Commands open a modal form, start an external process built from a looked-up
 * string and a text box value, or act on the file list by deleting checked files, toggling groups
 * and bolding checked items. The three splitter handlers drag a SplitContainer by hand and use
 * IsSplitterFixed as the drag flag.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Notifications;
using App.Settings;

namespace FileBrowser
{
	public partial class ExplorerForm : Form
	{
		/// <summary>
		/// Loads the selected tree node with scanSubfolders set, and asks for confirmation first
		/// when the node is on the drive path.
		/// </summary>
		private void OnScanFolderTreeClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// The drive path falls back to a looked-up default unless the FSDDrivePath setting
			// differs from it.
			string drivePath = Strings.Get("");
			if (AppSettings.Default.FSDDrivePath != Strings.Get(""))
			{
				drivePath = AppSettings.Default.FSDDrivePath;
			}
			// A node counts as on the drive when its rewritten full path contains the drive path,
			// and scanning it then needs a Yes in the warning dialog.
			if (FolderTree.SelectedNode.FullPath.Replace(Strings.Get(""), Strings.Get("")).Contains(drivePath))
			{
				DialogResult dialogResult = MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), DialogButtons.YesNo, MessageButtons.Warning, MessageButtons.None);
				if (dialogResult == DialogResult.Yes)
				{
					scanSubfolders = true;
					LoadFolder(FolderTree.SelectedNode);
				}
			}
			else
			{
				scanSubfolders = true;
				LoadFolder(FolderTree.SelectedNode);
			}
		}

		private void OnPreferencesClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			SettingsForm preferencesForm = new SettingsForm();
			// The main window stays hidden while the modal settings dialog is open, reappears when
			// it closes, and the dialog is then disposed.
			Hide();
			preferencesForm.ShowDialog(this);
			Show();
			preferencesForm.Dispose();
		}

		private void OnPickFolderClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			string drivePath = Strings.Get("");
			if (AppSettings.Default.FSDDrivePath != Strings.Get(""))
			{
				drivePath = AppSettings.Default.FSDDrivePath;
			}
			// This is the same drive test as the scan command, but here a match only warns and
			// returns, so the picker never opens for that drive.
			if (FolderTree.SelectedNode.FullPath.Replace(Strings.Get(""), Strings.Get("")).Contains(drivePath))
			{
				MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				return;
			}
			FolderPickerForm folderPickerForm = new FolderPickerForm();
			Hide();
			folderPickerForm.ShowDialog(this);
			Show();
		}

		private void OnListKeyDown(object sender, KeyEventArgs e)
		{
		}

		private void OnAboutClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// The about command opens a SearchForm modally, the same form the help command shows.
			SearchForm aboutForm = new SearchForm();
			aboutForm.ShowDialog(this);
		}

		/// <summary>
		/// Fixing the splitter on mouse down turns off the built-in drag so that
		/// OnSplitterMouseMove moves it instead, and mouse up releases it.
		/// </summary>
		private void OnSplitterMouseDown(object sender, MouseEventArgs e)
		{
			((SplitContainer)sender).IsSplitterFixed = true;
		}

		private void OnSplitterMouseUp(object sender, MouseEventArgs e)
		{
			((SplitContainer)sender).IsSplitterFixed = false;
		}

		private void OnSplitterMouseMove(object sender, MouseEventArgs e)
		{
			SplitContainer splitContainer = (SplitContainer)sender;
			if (!splitContainer.IsSplitterFixed)
			{
				return;
			}
			// A move without the left button held clears the drag flag, so a missed mouse up
			// cannot leave the splitter fixed.
			if (!e.Button.Equals(MouseButtons.Left))
			{
				splitContainer.IsSplitterFixed = false;
				return;
			}
			if (splitContainer.Orientation.Equals(Orientation.Vertical))
			{
				// Only positions strictly inside the container are applied: with a Width of 400,
				// an e.X of 120 sets SplitterDistance to 120, while 0 or 400 is ignored.
				if (e.X > 0 && e.X < splitContainer.Width)
				{
					splitContainer.SplitterDistance = e.X;
					// Refresh repaints at once so the splitter follows the pointer.
					splitContainer.Refresh();
				}
			}
			else if (e.Y > 0 && e.Y < splitContainer.Height)
			{
				splitContainer.SplitterDistance = e.Y;
				splitContainer.Refresh();
			}
		}

		/// <summary>
		/// While events are suppressed, a collapse is cancelled rather than ignored, which keeps
		/// the tree expanded.
		/// </summary>
		private void OnTreeBeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if (suppressEvents)
			{
				e.Cancel = true;
			}
		}

		private void OnOpenPrimaryLinkClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			string text = mediaIdBox.Text;
			// Nothing opens unless the media ID box holds exactly eight characters.
			if (text == null || mediaIdBox.TextLength != 8)
			{
				return;
			}
			// The UseJQE and UseXBUC settings are checked separately, so with both on two
			// processes start, and a failure in one shows its exception text without stopping the
			// other.
			if (AppSettings.Default.UseJQE)
			{
				try
				{
					if (mediaIdBox.Text != Strings.Get(""))
					{
						Process.Start(Strings.Get("") + mediaIdBox.Text);
					}
					else
					{
						Process.Start(Strings.Get("") + titleIdBox.Text);
					}
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get("") + ex.ToString(), Strings.Get(""), Strings.Get(""), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				}
			}
			if (AppSettings.Default.UseXBUC)
			{
				try
				{
					if (mediaIdBox.Text != Strings.Get(""))
					{
						Process.Start(Strings.Get("") + mediaIdBox.Text);
					}
					else
					{
						// The game name goes through a regex replacement before it is appended.
						Process.Start(Strings.Get("") + Regex.Replace(gameBox.Text, Strings.Get(""), Strings.Get("")));
					}
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get("") + ex.ToString(), Strings.Get(""), Strings.Get(""), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				}
			}
		}

		private void OnOpenSecondaryLinkClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			string text = titleIdBox.Text;
			// As with the primary link, this needs exactly eight characters, here in the title ID
			// box.
			if (text == null || titleIdBox.TextLength != 8)
			{
				return;
			}
			Process.Start(Strings.Get("") + titleIdBox.Text);
		}

		private void OnDeleteSelectedClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// A null result shows a warning and deletes nothing.
			string[] fileNames = GetCheckedFileNames();
			if (fileNames == null)
			{
				MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				return;
			}
			// The confirmation shows the number of checked files, and any answer but Yes cancels.
			DialogResult dialogResult = MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get("") + fileNames.Length + Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get(""), DialogButtons.YesNo, MessageButtons.Warning, MessageButtons.None);
			if (dialogResult != DialogResult.Yes)
			{
				return;
			}
			foreach (string fileName in fileNames)
			{
				try
				{
					FileInfo fileInfo = new FileInfo(fileName);
					fileInfo.Delete();
					try
					{
						// A directory named from the file name plus a suffix is deleted
						// recursively if it exists, and any error there is ignored and does not
						// count against the file.
						DirectoryInfo directoryInfo = new DirectoryInfo(fileName + Strings.Get(""));
						if (directoryInfo.Exists)
						{
							directoryInfo.Delete(true);
						}
					}
					catch
					{
					}
				}
				catch (Exception ex)
				{
					// The file stays, and so does its item: unchecked, it is not removed below
					FileList.Items[fileName].Checked = false;
					MessageBoxHelper.ShowSimpleDialog(this, Strings.Get(""), Strings.Get(""), Strings.Get(""), Strings.Get("") + ex.ToString(), Strings.Get(""), Strings.Get(""), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				}
			}
			// The items still checked are those whose files were deleted; the lookup
			// FileList.Items[fileName] above depends on each item's key being its full file name.
			foreach (ListViewItem listViewItem in FileList.CheckedItems)
			{
				listViewItem.Remove();
			}
		}

		private void OnHelpClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			SearchForm searchForm = new SearchForm();
			searchForm.ShowDialog(this);
		}

		private void OnToggleGroupsClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// BeginUpdate and EndUpdate wrap the switch so the list repaints only once.
			FileList.BeginUpdate();
			bool showGroups = FileList.ShowGroups;
			if (showGroups)
			{
				FileList.ShowGroups = false;
			}
			else
			{
				FileList.ShowGroups = true;
			}
			FileList.EndUpdate();
		}

		private void OnItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// Each new Font copies the current one with only the style changed, so checked items
			// show bold and unchecked ones regular.
			Font oldFont = e.Item.Font;
			if (e.Item.Checked)
			{
				e.Item.Font = new Font(e.Item.Font, FontStyle.Bold);
			}
			else
			{
				e.Item.Font = new Font(e.Item.Font, FontStyle.Regular);
			}
			// The font the item had from the list itself is the list's, and stays
			if (oldFont != FileList.Font)
				oldFont.Dispose();
			// Stopping and then starting the timer restarts its interval, so a run of check
			// changes leads to one tick after the last change.
			refreshTimer.Stop();
			refreshTimer.Start();
		}

		private void OnContextOpenClick(object sender, EventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// The context menu's Tag must hold the clicked TreeNode, and anything else makes the
			// command do nothing.
			TreeNode treeNode = treeContextMenu.Tag as TreeNode;
			if (treeNode == null)
			{
				return;
			}
			// The node's full path, after a string replacement, is passed as the argument to the
			// started program.
			Process.Start(Strings.Get(""), treeNode.FullPath.Replace(Strings.Get(""), Strings.Get("")));
		}
	}
}
