namespace FileBrowser
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ExplorerForm
    {
        /// <summary>
        /// Creates the window's controls, plainly laid out, and wires their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new ToolStrip();
            this.fileMenuButton = new ToolStripDropDownButton("File");
            this.editMenuButton = new ToolStripDropDownButton("Edit");
            this.refreshItem = new ToolStripMenuItem("Refresh", null, this.RefreshMenuItem_Click);
            this.exportItem = new ToolStripMenuItem("Export list...", null, this.ExportListToFile);
            this.deleteItem = new ToolStripMenuItem("Delete checked files", null, this.OnDeleteSelectedClick);
            this.exitItem = new ToolStripMenuItem("Exit", null, this.ExitMenuItem_Click);
            this.aboutButton = new ToolStripButton("About", null, this.OnAboutClick);
            this.filterLabel = new ToolStripLabel("Filter:");
            this.filterTextBox = new ToolStripTextBox();
            this.mainSplitter = new SplitContainer();
            this.FolderTree = new TreeView();
            this.FileList = new FileListView();
            this.filteredOutList = new ListView();
            this.propertiesGroup = new GroupBox();
            this.propertiesLayout = new TableLayoutPanel();
            this.preview = new PictureBox();
            this.descriptionBox = new TextBox();
            this.titleBox = new TextBox();
            this.gameBox = new TextBox();
            this.targetPathBox = new TextBox();
            this.internalNameBox = new TextBox();
            this.consoleIdBox = new TextBox();
            this.contentTypeBox = new TextBox();
            this.titleIdBox = new TextBox();
            this.deviceIdBox = new TextBox();
            this.packageTypeBox = new TextBox();
            this.mediaIdBox = new TextBox();
            this.licenseBox = new TextBox();
            this.lockedBox = new TextBox();
            this.licenseSlotCombo = new ComboBox();
            this.mediaIdLookupButton = new Button();
            this.titleIdLookupButton = new Button();
            this.statusBar = new StatusBar();
            this.progressBar = new ProgressBar();
            this.treeContextMenu = new ContextMenuStrip(this.components);
            this.smallIcons = new ImageList(this.components);
            this.largeIcons = new ImageList(this.components);
            this.refreshTimer = new Timer(this.components);
            this.saveDialog = new SaveFileDialog();
            this.SuspendLayout();

            // Tool strip: the menus, the About button and the filter box
            this.fileMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
                this.refreshItem,
                new ToolStripMenuItem("Scan folder tree", null, this.OnScanFolderTreeClick),
                new ToolStripSeparator(),
                this.exportItem,
                new ToolStripMenuItem("Copy checked files to folder...", null, this.OnPickFolderClick),
                this.deleteItem,
                new ToolStripSeparator(),
                this.exitItem });
            this.editMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Find", null, this.FindMenuItem_Click),
                new ToolStripMenuItem("Clear filter", null, this.ClearFilterMenuItem_Click),
                new ToolStripMenuItem("Show groups", null, this.OnToggleGroupsClick) });
            ToolStripDropDownButton toolsMenuButton = new ToolStripDropDownButton("Tools");
            toolsMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Settings...", null, this.SettingsMenuItem_Click),
                new ToolStripMenuItem("Preferences...", null, this.OnPreferencesClick),
                new ToolStripMenuItem("FTP server...", null, this.FtpMenuItem_Click) });
            ToolStripDropDownButton helpMenuButton = new ToolStripDropDownButton("Help");
            helpMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Help", null, this.OnHelpClick),
                new ToolStripMenuItem("About", null, this.AboutMenuItem_Click) });
            this.filterTextBox.TextBox.MinimumSize = new Size(200, 0);
            this.filterTextBox.KeyDown += this.FilterTextBox_KeyDown;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.fileMenuButton, this.editMenuButton, toolsMenuButton, helpMenuButton,
                new ToolStripSeparator(), this.aboutButton, new ToolStripSeparator(), this.filterLabel, this.filterTextBox });

            // Image lists: blank placeholders for the indexes the tree and the list use
            this.smallIcons.ImageSize = new Size(16, 16);
            for (int i = 0; i < 14; i++)
                this.smallIcons.Images.Add(new Bitmap(16, 16));
            this.largeIcons.ImageSize = new Size(64, 64);
            this.largeIcons.Images.Add(new Bitmap(64, 64));

            // Folder tree and its context menu
            this.treeContextMenu.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Load this folder", null, this.ResetSelection),
                new ToolStripMenuItem("Set as home folder", null, this.SetHomeFolder),
                new ToolStripMenuItem("Open in file manager", null, this.OnContextOpenClick),
                new ToolStripMenuItem("Add drive folder", null, this.AddFolderNode) });
            this.FolderTree.Dock = DockStyle.Fill;
            this.FolderTree.HideSelection = false;
            this.FolderTree.ImageList = this.smallIcons;
            this.FolderTree.ContextMenuStrip = this.treeContextMenu;
            this.FolderTree.AfterSelect += this.OnTreeAfterSelect;
            this.FolderTree.NodeMouseClick += this.OnTreeNodeMouseClick;
            this.FolderTree.BeforeCollapse += this.OnTreeBeforeCollapse;
            this.FolderTree.ItemDrag += this.FolderTree_ItemDrag;

            // File list: ten columns and six groups; filteredOutList holds the items the filter hides
            this.FileList.Dock = DockStyle.Fill;
            this.FileList.CheckBoxes = true;
            this.FileList.FullRowSelect = true;
            this.FileList.HideSelection = false;
            this.FileList.View = View.Details;
            this.FileList.SmallImageList = this.smallIcons;
            string[] columns = { "File name", "Game", "Title", "Title ID", "Size (MB)", "Folder", "Installed", "Locked", "Content type", "Description" };
            foreach (string column in columns)
                this.FileList.Columns.Add(column, 100);
            string[] groups = { "Saved games", "Game content", "Demos", "Videos", "Themes", "Other files" };
            foreach (string group in groups)
                this.FileList.Groups.Add(new ListViewGroup(group));
            this.FileList.ItemSelectionChanged += this.FileList_ItemSelectionChanged;
            this.FileList.ItemChecked += this.OnItemChecked;
            this.FileList.KeyDown += this.FileList_KeyDown;
            this.filteredOutList.KeyDown += this.OnListKeyDown;

            // Details pane: the boxes with their captions, the two look-up buttons, the preview
            TextBox[] boxes = { this.gameBox, this.titleBox, this.descriptionBox, this.titleIdBox, this.mediaIdBox,
                this.contentTypeBox, this.packageTypeBox, this.consoleIdBox, this.deviceIdBox, this.targetPathBox, this.internalNameBox,
                this.lockedBox, this.licenseBox };
            string[] captions = { "Game", "Title", "Description", "Title ID", "Media ID", "Content type", "Package type", "Console ID",
                "Device ID", "Target path", "Internal name", "Locked", "License" };
            this.propertiesLayout.Dock = DockStyle.Fill;
            this.propertiesLayout.ColumnCount = 6;
            for (int i = 0; i < 3; i++)
            {
                this.propertiesLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                this.propertiesLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            }
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].ReadOnly = true;
                boxes[i].Dock = DockStyle.Fill;
                this.propertiesLayout.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Left });
                this.propertiesLayout.Controls.Add(boxes[i]);
            }
            this.licenseSlotCombo.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" });
            this.licenseSlotCombo.Dock = DockStyle.Fill;
            this.licenseSlotCombo.SelectedIndexChanged += this.LicenseSlotCombo_SelectedIndexChanged;
            this.propertiesLayout.Controls.Add(new Label { Text = "License slot", AutoSize = true, Anchor = AnchorStyles.Left });
            this.propertiesLayout.Controls.Add(this.licenseSlotCombo);
            this.mediaIdLookupButton.Text = "Look up media ID";
            this.mediaIdLookupButton.AutoSize = true;
            this.mediaIdLookupButton.Enabled = false;
            this.mediaIdLookupButton.Click += this.OnOpenPrimaryLinkClick;
            this.titleIdLookupButton.Text = "Look up title ID";
            this.titleIdLookupButton.AutoSize = true;
            this.titleIdLookupButton.Enabled = false;
            this.titleIdLookupButton.Click += this.OnOpenSecondaryLinkClick;
            this.propertiesLayout.Controls.Add(this.mediaIdLookupButton);
            this.propertiesLayout.Controls.Add(this.titleIdLookupButton);
            this.preview.Dock = DockStyle.Right;
            this.preview.Width = 72;
            this.preview.SizeMode = PictureBoxSizeMode.Zoom;
            this.propertiesGroup.Text = "Details";
            this.propertiesGroup.Dock = DockStyle.Bottom;
            this.propertiesGroup.Height = 200;
            this.propertiesGroup.Controls.Add(this.propertiesLayout);
            this.propertiesGroup.Controls.Add(this.preview);

            // Splitter: the tree on the left, the list and the details on the right
            this.mainSplitter.Dock = DockStyle.Fill;
            this.mainSplitter.Size = new Size(1100, 650);
            this.mainSplitter.SplitterDistance = 250;
            this.mainSplitter.Panel1.Controls.Add(this.FolderTree);
            this.mainSplitter.Panel2.Controls.Add(this.FileList);
            this.mainSplitter.Panel2.Controls.Add(this.propertiesGroup);
            this.mainSplitter.MouseDown += this.OnSplitterMouseDown;
            this.mainSplitter.MouseUp += this.OnSplitterMouseUp;
            this.mainSplitter.MouseMove += this.OnSplitterMouseMove;

            this.progressBar.Dock = DockStyle.Bottom;
            this.progressBar.Height = 10;
            this.refreshTimer.Interval = 300;
            this.refreshTimer.Tick += this.UpdateCheckedTotal;

            // Form
            this.ClientSize = new Size(1100, 700);
            this.Controls.Add(this.mainSplitter);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolStrip);
            this.Text = AppTitle;
            this.Load += this.OnFormLoad;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
