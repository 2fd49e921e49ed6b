/*
 * Builds the folder tree of this form and provides helpers used while browsing. The constructor
 * applies the explorer theme to the list and tree, sets up sorting for the file list and moves
 * control fonts onto the system message-box font. PopulateRoots puts the optional home and default
 * folders and one node holding every logical drive at the top level, then picks an initial
 * selection. LoadSubdirectories replaces one node's children with its sorted subfolders.
 * EnumerateFiles walks a folder tree lazily, and UpdateStatus limits how often the status bar and
 * progress bar repaint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ListSorting;
using App.Settings;
using App.Notifications;

namespace FileBrowser
{
    public partial class ExplorerForm : Form
    {
        public ExplorerForm()
        {
            // Constructor
            InitializeComponent();
            SetWindowTheme(FileList.Handle, "explorer", null);
            SetWindowTheme(FolderTree.Handle, "explorer", null);
            // The array holds ten comparer types, all IgnoreCaseComparer except the fifth, which
            // is DoubleComparer.
            listSorter = new ListViewSorter(FileList, new Type[] { typeof(IgnoreCaseComparer),typeof(IgnoreCaseComparer),typeof(IgnoreCaseComparer),typeof(IgnoreCaseComparer),
                              typeof(DoubleComparer),typeof(IgnoreCaseComparer),
                              typeof(IgnoreCaseComparer),typeof(IgnoreCaseComparer),typeof(IgnoreCaseComparer),
                              typeof(IgnoreCaseComparer) },
                       1, SortOrder.Ascending);
            // Only the form's direct child controls are visited. Each keeps its font style, and
            // those with a non-null Tag also keep their own size.
            foreach (Control control in Controls)
            {
                var font = control.Font; float size = control.Font.Size;
                if (control.Tag == null)
                    size = SystemFonts.MessageBoxFont.Size;
                control.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, size, font.Style);
            }
            licenseSlotCombo.Text = Strings.bof("l");
        }

        // Methods

        public void PopulateRoots()
        {
            FolderTree.BeginUpdate();
            FolderTree.Nodes.Clear();
            string fsdDrivePath = AppSettings.Default.FSDDrivePath;
            string homePath = AppSettings.Default.HomePath;
            var drives = Environment.GetLogicalDrives();
            // Each root has its own try block, so a bad home path still lets the default folder
            // and the drives be added.
            try
            {
                var homeDir = new DirectoryInfo(homePath);
                if (homePath != Strings.bof("l") && homeDir.Exists)
                {
                    var homeText = Regex.Replace(homePath, Strings.bof("k"), Strings.bof("l"));
                    var homeNode = new TreeNode(homeText, 5, 5);
                    FolderTree.Nodes.Add(homeNode);
                    // The flag is set before SelectedNode is assigned, so it is already true when
                    // the selection changes.
                    if (AppSettings.Default.LoadFilesAtStartup) loadFilesOnSelect = true;
                    FolderTree.SelectedNode = homeNode;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowSimpleDialog(this, Strings.bof("l"), Strings.bof("l"), Strings.bof("k"), Strings.bof("l") + ex.ToString(), Strings.bof("l"), Strings.bof("l"), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
            }

            try
            {
                if (DefaultHomePath != Strings.bof("l"))
                {
                    var defaultDir = new DirectoryInfo(DefaultHomePath);
                    if (defaultDir.Exists)
                    {
                        var defaultText = Regex.Replace(DefaultHomePath, Strings.bof("k"), Strings.bof("l"));
                        var defaultNode = new TreeNode(defaultText, 13, 13);
                        FolderTree.Nodes.Add(defaultNode);
                        // The default node is selected after the home node, so when both folders
                        // exist the default node ends up selected.
                        FolderTree.SelectedNode = defaultNode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowSimpleDialog(this, Strings.bof("l"), Strings.bof("l"), Strings.bof("k"), Strings.bof("l") + ex.ToString(), Strings.bof("l"), Strings.bof("l"), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
            }

            var computerNode = new TreeNode(Strings.bof("k"), 12, 12);
            foreach (var drive in drives)
            {
                try
                {
                    // Remove(2, 1) drops the third character, so a drive string such as "C:\"
                    // becomes the node text "C:". A failure here skips only that drive.
                    var driveNode = new TreeNode(drive.Remove(2, 1), 3, 3);
                    computerNode.Nodes.Add(driveNode);
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowSimpleDialog(this, Strings.bof("l"), Strings.bof("l"), Strings.bof("k"), Strings.bof("l") + ex.ToString(), Strings.bof("l"), Strings.bof("l"), DialogButtons.OK, MessageButtons.Warning, MessageButtons.None);
                }
            }
            FolderTree.Nodes.Add(computerNode);
            // The computer node is selected only when neither the home node nor the default node
            // took the selection.
            if (FolderTree.SelectedNode == null)
                FolderTree.SelectedNode = computerNode;
            
            FolderTree.EndUpdate();
        }

        private void LoadSubdirectories(TreeNode node)
        {
            FolderTree.BeginUpdate();

            try
            {
                DirectoryInfo directory;
                // The Strings.bof value is stripped from the tree path. When the character at
                // index 1 of the result equals that value, the value is appended before the
                // DirectoryInfo is built.
                if (node.FullPath.Replace(Strings.bof("l"), string.Empty).Substring(1, 1) == Strings.bof("l")) directory = new DirectoryInfo(node.FullPath.Replace(Strings.bof("l"), string.Empty) + Strings.bof("l"));
                else directory = new DirectoryInfo(node.FullPath.Replace(Strings.bof("l"), string.Empty));
                var subdirectories = directory.GetDirectories();
                // The comparer is created from CompareDirectoryNames on the first call and reused
                // after that.
                if (directoryComparer == null) directoryComparer = CompareDirectoryNames;
                Array.Sort(subdirectories, directoryComparer);
                // The old children are cleared only after reading and sorting succeed, so a
                // failure leaves the node's children as they were.
                node.Nodes.Clear();
                foreach (var subdirectory in subdirectories)
                {
                    var childNode = new TreeNode(subdirectory.Name);
                    childNode.ImageIndex = 2;
                    childNode.SelectedImageIndex = 2;
                    node.Nodes.Add(childNode);
                }
            }
            catch {}
            FolderTree.EndUpdate();
        }

        public IEnumerable <string> EnumerateFiles(string rootPath, string pattern)
        {
            // This is an iterator, so no disk access happens until the caller enumerates. A
            // missing root yields nothing.
            if (!Directory.Exists(rootPath)) yield break;
            var files = Directory.GetFiles(rootPath, pattern);
            foreach(var file in files)
            {
                yield return file;
            }
            // The search is depth-first, and a folder's own files come before its subfolders. For
            // example, a.txt in the root comes before sub\b.txt.
            var directories = Directory.GetDirectories(rootPath);
            foreach (var directory in directories)
            {
                var nestedFiles = EnumerateFiles(directory, pattern);
                foreach (var nestedFile in nestedFiles) yield return nestedFile;
            }
        }

        private bool UpdateStatus(string text)
        {
            // With the last refresh at 1000 ms, a call at 1040 ms does nothing, while a call at
            // 1060 ms repaints and moves lastUpdateTicks to 1060.
            var elapsed = clock.ElapsedMilliseconds - lastUpdateTicks;
            if (elapsed > 50) // More than 50 ms
            {
                Application.DoEvents();
                progressBar.Refresh();
                // An empty string repaints without changing the text, so the previous status
                // message stays.
                if (text != string.Empty)
                {
                    statusBar.Text = text;
                }
                statusBar.Refresh();
                lastUpdateTicks = clock.ElapsedMilliseconds;
            }
            // The result is true whether or not a repaint happened.
            return true;
        }
    }
}
