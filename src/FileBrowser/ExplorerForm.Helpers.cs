/*
 * Event handlers and helpers for the explorer window's folder tree and file list, plus static
 * settings shared by the whole form. A right click stores its node in the tree context menu's Tag,
 * and SetHomeFolder and ResetSelection later act on that node. ResetSelection raises a flag that
 * makes the next OnTreeAfterSelect load that folder's files as well as its subfolders. Other
 * helpers total the checked files' sizes, export the list as text, list files breadth-first and
 * collect the checked file names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using App.Settings;
using App.Notifications;
using ContentManager.Properties;

namespace FileBrowser
{
	public partial class ExplorerForm : Form
	{
		public static bool configFileFound = false; 
		/// <summary>
		/// When true, every handler here that checks it returns at once without acting.
		/// </summary>
		public static bool suppressEvents = false; 
		public static String DefaultHomePath = "";
		public static String DefaultFilter = "";
		public static int ItemLimit = 21;
		/// <summary>
		/// Taken once, when the type is first used, so parsing and formatting of sizes share the
		/// same separators.
		/// </summary>
		public static NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo;
		private static long lastUpdateTicks = 0;
		private static bool scanSubfolders = false;
		private static bool loadFilesOnSelect = false;
		private static Stopwatch clock = new Stopwatch();
		private static bool cancelRequested = false;
        private static object[] titleAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        private static AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)titleAttributes[0];
        /// <summary>
        /// Read from the executing assembly's AssemblyTitleAttribute during static initialization.
        /// </summary>
        public static string AppTitle = titleAttribute.Title;
		
		void SetHomeFolder(object sender, EventArgs e)
		{
			if (suppressEvents == true)
				return;

			TreeNode explicitNode = treeContextMenu.Tag as TreeNode;
			if(explicitNode != null)
			{
				ContextMenuStrip menu = treeContextMenu;
				TreeNode node = (TreeNode)menu.Tag;
				// The node's path, with the root-folder prefix removed, is saved as the home path,
				// and the roots are then rebuilt from it.
				AppSettings.Default.HomePath = node.FullPath.Replace(MagicStrings.openRootFolder, MagicStrings.emptyString);
				PopulateRoots();
			}
		}

		void AddFolderNode(object sender, EventArgs e)
		{
			if (suppressEvents == true)
				return;

			//Is FSD Drive Path set?
			String fsdDrivePath = AppSettings.Default.FSDDrivePath;
			if (fsdDrivePath == MagicStrings.emptyString)
			{
				MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.includeFSDDriveTextMissing, MagicStrings.includeFSDDriveTitle, MagicStrings.includeFSDDriveCaption, MagicStrings.emptyString, MagicStrings.includeFSDDriveSubText, MagicStrings.emptyString, DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				return;
			}

			DialogResult result = MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.includeFSDDriveText, MagicStrings.includeFSDDriveTitle, MagicStrings.includeFSDDriveCaption, MagicStrings.emptyString, MagicStrings.includeFSDDriveSubText, MagicStrings.emptyString, DialogButtons.YesNo, MessageButtons.Warning, MessageButtons.None);
			// The dialog is shown only when a drive path is set, so the empty check inside the try
			// is already satisfied here.
			if ((result == DialogResult.Yes))
			{
				FolderTree.BeginUpdate();
				try
				{
					if (fsdDrivePath != MagicStrings.emptyString)
					{
						DirectoryInfo FSDdirectory = new DirectoryInfo(fsdDrivePath);
						if (FSDdirectory.Exists)
						{
							// Keeps the last folder name of a path ending in a backslash:
							// C:\a\b\FSD\ becomes FSD. If there is no trailing backslash or too
							// few separators, there is no match and the full path is kept.
							string FSDnodeStr = Regex.Replace(fsdDrivePath, @"^.+\\.+\\(.+)(\\)+", "$1");
							TreeNode FSDnode = new TreeNode(FSDnodeStr);
							FSDnode.SelectedImageIndex = 4;
							FSDnode.ImageIndex = 4;
							// Index 1 places the new node right after the first root.
							FolderTree.Nodes.Insert(1, FSDnode);
						}
					}
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.warningMessage, MagicStrings.addRootFolderTitle, MagicStrings.includeFSDDriveCaption, MagicStrings.readContentFromFSD + ex.ToString(), MagicStrings.emptyString, MagicStrings.emptyString, DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				}
				// Sits after the catch, so the tree is redrawn whether or not adding the node
				// failed.
				FolderTree.EndUpdate();
			}
		}

		void UpdateCheckedTotal(object sender, EventArgs e)
		{
			refreshTimer.Stop();
			double totalChecked = 0;
			foreach (ListViewItem checkedItem in FileList.CheckedItems)
				totalChecked = totalChecked + Convert.ToDouble(Regex.Replace(checkedItem.SubItems[4].Text, @" MB", MagicStrings.emptyString), numberFormat);
			// The count and the total are replaced inside the existing status text, so the rest of
			// that text stays as it was.
			statusBar.Text = Regex.Replace(statusBar.Text, @" Checked:  (.?)+ of", " Checked:  " + FileList.CheckedItems.Count + MagicStrings.of);
			statusBar.Text = Regex.Replace(statusBar.Text, @" Totaling: (.?)+ MB", MagicStrings.totaling + totalChecked.ToString("F0", numberFormat) + MagicStrings.megaByte);
		}

		void ExportListToFile(object sender, EventArgs e)
		{
			if (suppressEvents == true)
				return;

			if (FileList.Items.Count == 0)
			{
				MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.finePrint, MagicStrings.export, MagicStrings.exportCaptionNoContent, MagicStrings.emptyString, MagicStrings.exportSubTextNoContent, MagicStrings.emptyString, DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				return;
			}

			try
			{
				saveDialog.Filter = MagicStrings.exportSaveFilter;
				saveDialog.FileName = MagicStrings.exportFilename;
				DialogResult result = saveDialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					using (StreamWriter tw = new StreamWriter(saveDialog.FileName))
					{
						tw.Write(MagicStrings.exportColumnHeader);
						foreach (ListViewItem itemRow in FileList.Items)
						{
							foreach (ListViewItem.ListViewSubItem itemColumn in itemRow.SubItems)
								tw.Write(MagicStrings.tab + itemColumn.Text.Replace(MagicStrings.newLine, MagicStrings.space) + MagicStrings.tab);
							tw.WriteLine();
						}
						tw.Close();
					}
					MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.finePrint, MagicStrings.export, MagicStrings.exportCaptionWithContent + saveDialog.FileName, MagicStrings.emptyString, MagicStrings.exportSubTextWithContent, MagicStrings.moreExportSubTextWithContent, DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
				}
			}
			catch (Exception ex)
			{
				MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.finePrint, MagicStrings.export, MagicStrings.exportCaptionException, MagicStrings.emptyString + ex.ToString(), MagicStrings.emptyString, MagicStrings.emptyString, DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
			}
		}
		
		void ResetSelection(object sender, EventArgs e)
		{
			if (suppressEvents == true)
				return;

			TreeNode explicitNode = treeContextMenu.Tag as TreeNode;
			if(explicitNode != null)
			{
				ContextMenuStrip menu = treeContextMenu;
				TreeNode node = (TreeNode)menu.Tag;

				String drivePath = MagicStrings.defaultFSDDrivePath;
				if (AppSettings.Default.FSDDrivePath != MagicStrings.emptyString)
					drivePath = AppSettings.Default.FSDDrivePath;

				// A node on the drive path, or on the default path when none is set, needs the
				// user to confirm first.
				if (node.FullPath.Replace(MagicStrings.openRootFolder, MagicStrings.emptyString).Contains(drivePath))
				{
					DialogResult result = MessageBoxHelper.ShowSimpleDialog(this, MagicStrings.selectDriveFolderText, MagicStrings.selectDriveFolderTitle, MagicStrings.selectDriveFolderCaption, MagicStrings.selectDriveFolderDetails, MagicStrings.selectDriveFolderSubText, MagicStrings.selectDriveFolderMoreSubText, DialogButtons.YesNo, MessageButtons.Warning, MessageButtons.None);
					if (result != DialogResult.Yes)
						return;
				}

				loadFilesOnSelect = true;
				// Clearing the selection first makes AfterSelect fire even when this node is
				// already selected.
				FolderTree.SelectedNode = null;
				FolderTree.SelectedNode = node;
			}
		}

		/// <summary>
		/// Shaped as a Comparison&lt;DirectoryInfo&gt;, ordering by name with culture-sensitive
		/// string comparison.
		/// </summary>
		private static int CompareDirectoryNames(DirectoryInfo first, DirectoryInfo second)
		{
			return first.Name.CompareTo(second.Name);
		}

		/// <summary>
		/// This is a lazy iterator: no folder is read until the caller enumerates it. Folders are
		/// walked breadth-first through the queue, so a folder's own files come before any file in
		/// its subfolders.
		/// </summary>
		private IEnumerable<string> EnumerateDirectoryFiles(string searchPattern, string path)
		{
			Queue<string> pendingFolders = new Queue<string>();
			pendingFolders.Enqueue(path);
			while (pendingFolders.Count > 0)
			{
				path = pendingFolders.Dequeue();
				string[] entries;
				try
				{
					entries = Directory.GetFiles(path, searchPattern);
				}
				catch (UnauthorizedAccessException)
				{
					// A folder the user may not read is passed over, and the others still listed
					continue;
				}
				for (int i = 0; i < entries.Length; i++)
				{
					yield return entries[i];
					// Runs only when the caller asks for the next file, after the current one has
					// been handed out.
					UpdateStatus(MagicStrings.enumerateFileStatus);
				}

				entries = Directory.GetDirectories(path);
				for (int i = 0; i < entries.Length; i++)
				{
					pendingFolders.Enqueue(entries[i]);
					UpdateStatus(MagicStrings.enumerateFolderStatus);
				}
			}
		}

		void OnFormLoad(object sender, EventArgs e)
		{
			PopulateRoots();
		}

		void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (suppressEvents == true)
				return;

			LoadSubdirectories(e.Node);
			// The flag lasts for one selection and is cleared before the files load.
			if (loadFilesOnSelect)
			{
				loadFilesOnSelect = false;
				LoadFolder(e.Node);
			}
		}

		void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				treeContextMenu.Tag = e.Node;
		}

		private void ClearDetails()
		{
			// Every text box of the details pane, as InitializeComponent put them there
			foreach (Control control in propertiesLayout.Controls)
				if (control is TextBox)
					control.Text = MagicStrings.emptyString;
			preview.Image = null;
			// The lookup buttons stay disabled until something enables them again.
			mediaIdLookupButton.Enabled = false;
			titleIdLookupButton.Enabled = false;
		}

		/// <summary>
		/// Adds up the lengths of all files in every subfolder. Unlike EnumerateDirectoryFiles, it
		/// passes over no folder, so an exception from GetFiles reaches the caller.
		/// </summary>
		private static long GetDirectoryFileSize(string path)
		{
			long size = 0;
			foreach (FileInfo file in new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories))
				size += file.Length;
			return size;
		}

		/// <summary>
		/// The full names of the checked files, or null when none is checked.
		/// </summary>
		public string[] GetCheckedFileNames()
		{
			// Callers get null rather than an empty array and must check for it.
			if (FileList.CheckedItems.Count == 0)
				return null;

			List<string> fileNames = new List<string>();
			foreach (ListViewItem checkedItem in FileList.CheckedItems)
				fileNames.Add(checkedItem.Name);
			return fileNames.ToArray();
		}
	}
}
