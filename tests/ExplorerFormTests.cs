/*
 * Drives the main window through its menu items, tree, list and key events, then checks the tree,
 * list, status bar, settings and files on disk. Each test runs its body in Ui.Run and opens a
 * window with Open on a fresh temporary folder. Tests that need list rows add them with AddItem
 * rather than loading real files. AppSettings.Default and the static scanSubfolders are shared by
 * all tests, so tests set what they rely on before Open and reset some of it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Settings;
using Xunit;

namespace FileBrowser.Tests
{
    public class ExplorerFormTests
    {
        /// <summary>A new folder whose path has none of the letters the tree's hidden strings replace.</summary>
        internal static string TempFolder(params string[] subfolders)
        {
            // Subfolders are created in the order given. A combined path such as a\c also works
            // alone, since CreateDirectory makes any missing parents.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fb" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (string subfolder in subfolders)
                Directory.CreateDirectory(Path.Combine(folder, subfolder));
            return folder;
        }

        /// <summary>Starts the main window as Program.Main does, with the folder on the command line.</summary>
        internal static ExplorerForm Open(string folder)
        {
            // scanSubfolders is a private static field, so it is set back to false before every
            // window; the loading test sets it to true and would otherwise leave it on.
            typeof(ExplorerForm).GetField("scanSubfolders", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Ui.Answer = "okButton";
            // The start-up tests expect this folder as the tree node after the home folder, or as
            // the first node when HomePath is empty.
            ExplorerForm.DefaultHomePath = folder;
            ExplorerForm form = new ExplorerForm();
            form.Show();
            Ui.Pump(100);
            return form;
        }

        internal static ToolStripItem Menu(ExplorerForm form, string text)
        {
            ToolStrip toolStrip = Ui.Field<ToolStrip>(form, "toolStrip");
            // Entries inside drop-down buttons come first, one level deep, then the toolbar's own
            // items, then the tree's context menu. For a text found twice First returns the
            // earliest, and for none it throws InvalidOperationException.
            ToolStripItem[] items = toolStrip.Items.OfType<ToolStripDropDownButton>().SelectMany(b => b.DropDownItems.Cast<ToolStripItem>())
                .Concat(toolStrip.Items.Cast<ToolStripItem>()).Concat(Ui.Field<ContextMenuStrip>(form, "treeContextMenu").Items.Cast<ToolStripItem>()).ToArray();
            return items.First(i => i.Text == text);
        }

        /// <summary>Adds a list item as LoadFolder does: the file name, then the nine columns.</summary>
        internal static ListViewItem AddItem(ExplorerForm form, string path, string game, string size)
        {
            ListViewItem item = new ListViewItem(Path.GetFileName(path));
            // Name keeps the full path while Text shows only the file name; the filter test checks
            // that Name is still the path after filtering and clearing.
            item.Name = path;
            item.Group = form.FileList.Groups[5];
            // Nine sub-items follow the text, so a row has the ten columns of the export header: 1
            // the game, 2 the title, 3 the title ID, 4 the size, 5 the folder, and four empty
            // ones.
            foreach (string text in new[] { game, "Title of " + game, "4D5307E6", size, Path.GetDirectoryName(path), "", "", "", "" })
                item.SubItems.Add(text);
            form.FileList.Items.Add(item);
            return item;
        }

        static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        static string Status(ExplorerForm form)
        {
            return Ui.Field<StatusBar>(form, "statusBar").Text;
        }

        [Fact]
        public void StartShowsHomeFolderCommandLineFolderAndRootNode()
        {
            Ui.Run(() =>
            {
                string home = TempFolder("b", "a");
                string start = TempFolder();
                AppSettings.Default.HomePath = home;
                AppSettings.Default.LoadFilesAtStartup = false;
                int answered = Ui.DialogsAnswered;
                ExplorerForm form = Open(start);

                // Three root nodes in this order: the home folder, the command-line folder, and
                // the node whose text comes from Strings.bof. The command-line folder, not the
                // home folder, is the one selected.
                Assert.Equal(new[] { home, start, Strings.bof("k") }, Texts(form.FolderTree.Nodes));
                Assert.Same(form.FolderTree.Nodes[1], form.FolderTree.SelectedNode);
                // The drive code's own warning about "/", answered
                Assert.Equal(answered + 1, Ui.DialogsAnswered);
            });
        }

        [Fact]
        public void SelectingAFolderListsItsSubfolders()
        {
            Ui.Run(() =>
            {
                AppSettings.Default.HomePath = "";
                ExplorerForm form = Open(TempFolder("b", "a", Path.Combine("a", "c")));
                TreeNode folder = form.FolderTree.Nodes[0];
                // Created as b then a, the subfolders are expected in sorted order; a's own
                // subfolder c is asserted only after a is selected.
                Assert.Equal(new[] { "a", "b" }, Texts(folder.Nodes));

                form.FolderTree.SelectedNode = folder.Nodes[0];
                Assert.Equal(new[] { "c" }, Texts(folder.Nodes[0].Nodes));
            });
        }

        [Fact]
        public void LoadingAFolderRunsToItsEndOrItsErrorStatus()
        {
            Ui.Run(() =>
            {
                // The load reads the folder's path with a hidden suffix: "]"
                string folder = TempFolder();
                Directory.CreateDirectory(folder + "]");
                File.WriteAllText(Path.Combine(folder + "]", "+"), "content");
                AppSettings.Default.HomePath = folder;
                AppSettings.Default.LoadFilesAtStartup = true;
                // LoadFilesAtStartup is on only for this Open and switched off right after, so
                // windows in later tests do not load at start-up.
                ExplorerForm form = Open(TempFolder());
                AppSettings.Default.LoadFilesAtStartup = false;
                Assert.StartsWith("0{ŊȬͿҹؿ:", Status(form));

                form.FolderTree.SelectedNode = form.FolderTree.Nodes[1];
                Menu(form, "Refresh").PerformClick();
                // However the Refresh load ends, it must leave events turned back on and the
                // normal cursor restored.
                Assert.NotEqual("", Status(form));
                Assert.False(ExplorerForm.suppressEvents);
                Assert.Equal(Cursors.Default, form.Cursor);

                // The scan of a folder tree: its menu item stops at a hidden string (Replace of ""),
                // so the scan's flag is set here as OnScanFolderTreeClick sets it
                Assert.Throws<ArgumentException>(() => Menu(form, "Scan folder tree").PerformClick());
                typeof(ExplorerForm).GetField("scanSubfolders", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
                // LoadFolder is called directly on the home folder node with the scan flag on, and
                // must end in the same status as the start-up load.
                form.LoadFolder(form.FolderTree.Nodes[0]);
                Assert.StartsWith("0{ŊȬͿҹؿ:", Status(form));
            });
        }

        [Fact]
        public void FilterKeepsTheMatchingItemsAndClearingBringsAllBack()
        {
            Ui.Run(() =>
            {
                ExplorerForm form = Open(TempFolder());
                // Only the first row's title, sub-item 2, holds "Rome", so a match for "rome"
                // shows the filter looks past the game column and ignores case.
                AddItem(form, "/x/ash.bin", "Ashes", "1").SubItems[2].Text = "Ashes Of Rome";
                AddItem(form, "/x/dune.bin", "Dune Racer", "1");
                AddItem(form, "/x/storm.bin", "Storm", "1");
                ToolStripTextBox filter = Ui.Field<ToolStripTextBox>(form, "filterTextBox");

                foreach (string text in new[] { "rome", "no such game" })
                {
                    Menu(form, "Find").PerformClick();
                    filter.Text = text;
                    // The key is raised on the TextBox hosted inside the ToolStripTextBox, which
                    // is the control that receives key events.
                    Ui.Raise(filter.TextBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    Assert.Equal(text == "rome" ? new[] { "ash.bin" } : new string[0], form.FileList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

                    Menu(form, "Clear filter").PerformClick();
                    Assert.Equal(new[] { "ash.bin", "dune.bin", "storm.bin" }, form.FileList.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
                }
                Assert.Equal("/x/dune.bin", form.FileList.Items.Cast<ListViewItem>().Single(i => i.Text == "dune.bin").Name);
            });
        }

        [Fact]
        public void CheckedItemsAreBoldAndCountedInTheStatusBar()
        {
            Ui.Run(() =>
            {
                ExplorerForm form = Open(TempFolder());
                ListViewItem first = AddItem(form, "/x/one", "A", "1.5");
                AddItem(form, "/x/two", "B", "2.5");
                AddItem(form, "/x/three", "C", "4");
                // AddItem sets no status text, so the status is seeded with zero checked; the
                // assertions below expect only its counts and total to change.
                Ui.Field<StatusBar>(form, "statusBar").Text = "3 files Checked:  0 of 3 Totaling: 0 MB";

                first.Checked = true;
                form.FileList.Items[1].Checked = true;
                Ui.Pump(800);
                Assert.True(first.Font.Bold);
                // Two checked rows of 1.5 and 2.5 MB give "2 of 3" and 4 MB.
                Assert.Equal("3 files Checked:  2 of 3 Totaling: 4 MB", Status(form));

                Ui.Raise(form.FileList, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
                Ui.Pump(800);
                // Ctrl+A checks the third row too: 1.5 + 2.5 + 4 gives 8 MB.
                Assert.Equal("3 files Checked:  3 of 3 Totaling: 8 MB", Status(form));

                // Ctrl+N unchecks every row, which must also remove the bold and bring the counts
                // back to 0.
                Ui.Raise(form.FileList, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.N));
                Ui.Pump(800);
                Assert.False(first.Font.Bold);
                Assert.Equal("3 files Checked:  0 of 3 Totaling: 0 MB", Status(form));
            });
        }

        [Fact]
        public void DeleteRemovesTheCheckedFilesAfterTheQuestion()
        {
            Ui.Run(() =>
            {
                string folder = TempFolder();
                string keep = Path.Combine(folder, "keep.bin");
                string delete = Path.Combine(folder, "delete.bin");
                File.WriteAllText(keep, "k");
                File.WriteAllText(delete, "d");
                ExplorerForm form = Open(folder);
                AddItem(form, keep, "A", "1");
                AddItem(form, delete, "B", "1").Checked = true;

                // The first delete must leave the file in place. Only the second, after
                // "yesButton" is set, removes the checked file from disk and from the list while
                // keep.bin stays.
                Ui.Answer = "noButton";
                Menu(form, "Delete checked files").PerformClick();
                Assert.True(File.Exists(delete));

                Ui.Answer = "yesButton";
                Menu(form, "Delete checked files").PerformClick();
                Assert.False(File.Exists(delete));
                Assert.True(File.Exists(keep));
                Assert.Equal(new[] { "keep.bin" }, form.FileList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            });
        }

        [Fact]
        public void ExportWritesTheListToATextFile()
        {
            Ui.Run(() =>
            {
                string folder = TempFolder();
                ExplorerForm form = Open(folder);
                AddItem(form, "/x/one", "Alpha", "1.5");
                SaveFileDialog saveDialog = Ui.Field<SaveFileDialog>(form, "saveDialog");
                // The export is expected at FileList.txt, matching exportFilename, in the folder
                // set as the dialog's start.
                saveDialog.InitialDirectory = folder;
                Ui.WhenShown<Form>(f => ((IButtonControl)f.AcceptButton).PerformClick());

                Menu(form, "Export list...").PerformClick();

                string[] lines = File.ReadAllLines(Path.Combine(folder, "FileList.txt"));
                Assert.StartsWith("\tFile name\t\tGame\t", lines[0]);
                // Each value sits between two tabs: one, Alpha, its title, the title ID, 1.5 and
                // /x. The four empty columns add eight tabs, which with /x's closing tab makes
                // nine at the end.
                Assert.Equal("\tone\t\tAlpha\t\tTitle of Alpha\t\t4D5307E6\t\t1.5\t\t/x\t\t\t\t\t\t\t\t\t", lines[1]);
            });
        }

        [Fact]
        public void GroupsToggleAndAColumnClickSortsByThatColumn()
        {
            Ui.Run(() =>
            {
                ExplorerForm form = Open(TempFolder());
                bool groups = form.FileList.ShowGroups;
                Menu(form, "Show groups").PerformClick();
                Assert.NotEqual(groups, form.FileList.ShowGroups);

                AddItem(form, "/x/one", "beta", "10");
                AddItem(form, "/x/two", "Alpha", "9");
                AddItem(form, "/x/three", "gamma", "100");
                Func<string> order = () => string.Join(",", form.FileList.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Column 4 is the size. Sorted as numbers 9, 10 and 100 the order is
                // two,one,three, where text order would give one,three,two.
                Ui.Raise(form.FileList, "OnColumnClick", new ColumnClickEventArgs(4));
                Assert.Equal("two,one,three", order());
                Ui.Raise(form.FileList, "OnColumnClick", new ColumnClickEventArgs(4));
                Assert.Equal("three,one,two", order());
                // A click on another column, the game, sorts ascending again after the descending
                // click: Alpha, beta, gamma.
                Ui.Raise(form.FileList, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("two,one,three", order());
            });
        }

        [Fact]
        public void TreeMenuSetsHomeFolderLoadsFolderAndAddsDriveFolder()
        {
            Ui.Run(() =>
            {
                AppSettings.Default.HomePath = "";
                string drive = TempFolder();
                AppSettings.Default.FSDDrivePath = drive;
                string start = TempFolder();
                ExplorerForm form = Open(start);
                TreeNode node = form.FolderTree.Nodes[0];
                // The right-click on node 0 comes before the tree menu commands, and the home
                // folder set below is that node's folder.
                Ui.Raise(form.FolderTree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));

                Menu(form, "Set as home folder").PerformClick();
                Assert.Equal(start, AppSettings.Default.HomePath);
                // The new home folder is added in front, so start appears twice, followed by the
                // root node.
                Assert.Equal(new[] { start, start, Strings.bof("k") }, Texts(form.FolderTree.Nodes));

                Ui.Raise(form.FolderTree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(form.FolderTree.Nodes[0], MouseButtons.Right, 1, 0, 0));
                Menu(form, "Load this folder").PerformClick();
                Assert.NotEqual("", Status(form));

                Ui.Answer = "yesButton";
                // With "yesButton" set, Add drive folder must put the FSDDrivePath folder at index
                // 1 of the tree.
                Menu(form, "Add drive folder").PerformClick();
                Assert.Equal(drive, form.FolderTree.Nodes[1].Text);
                // Both paths are cleared because AppSettings.Default is shared with the tests that
                // follow.
                AppSettings.Default.HomePath = "";
                AppSettings.Default.FSDDrivePath = "";
            });
        }

        [Fact]
        public void AboutOpensAndExitCloses()
        {
            Ui.Run(() =>
            {
                ExplorerForm form = Open(TempFolder());
                bool shown = false;
                // The About command is expected to open a form of type SearchForm.
                Ui.WhenShown<SearchForm>(f => { shown = true; f.Close(); });
                Menu(form, "About").PerformClick();
                Assert.True(shown);

                Menu(form, "Exit").PerformClick();
                Assert.False(form.Visible);
            });
        }
    }
}
