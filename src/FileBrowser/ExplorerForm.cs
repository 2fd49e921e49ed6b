/*
 * Holds the main browser window's state as one part of a partial WinForms form: a folder tree, a
 * file list, a panel of text boxes and labels for the selected item, a toolbar with drop-down
 * menus, two context menus, icon lists, a timer and a save dialog. A few controls are public so
 * other classes can read or drive them directly, and three static fields hold a selected file, a
 * list sorter and a directory comparison shared by every instance. A native theming call is
 * declared here, and Dispose releases the designer's component container before handing off to the
 * base form.
 */
namespace FileBrowser
{
    using ListSorting;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class ExplorerForm : Form
    {
        /// <summary>
        /// Container for non-control components such as the timer, tool tip and image lists;
        /// Dispose releases it, and it may stay null if nothing was added to it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Public so code outside the form can read or change the folder tree, for example its
        /// nodes or selection.
        /// </summary>
        public System.Windows.Forms.TreeView FolderTree;
        /// <summary>
        /// Public so other classes can reach the list directly. It is a separate field from the
        /// private filteredOutList below, and the two must not be confused when wiring events.
        /// </summary>
        public FileListView FileList;
        /// <summary>
        /// Column headers only show in a ListView's Details view; the order they are added to a
        /// list sets the column order the user sees.
        /// </summary>
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader sizeHeader;
        private System.Windows.Forms.ColumnHeader typeHeader;
        private System.Windows.Forms.ColumnHeader modifiedHeader;
        private System.Windows.Forms.ColumnHeader attributesHeader;
        /// <summary>
        /// Group box whose table layout arranges the label and text-box pairs below it in rows and
        /// columns.
        /// </summary>
        private System.Windows.Forms.GroupBox propertiesGroup;
        private System.Windows.Forms.TableLayoutPanel propertiesLayout;
        private System.Windows.Forms.TextBox descriptionBox;
        private System.Windows.Forms.TextBox titleBox;
        private System.Windows.Forms.TextBox gameBox;
        private System.Windows.Forms.TextBox targetPathBox;
        private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.TextBox internalNameBox;
        private System.Windows.Forms.Label ownerLabel;
        private System.Windows.Forms.TextBox licenseBox;
        private System.Windows.Forms.TextBox consoleIdBox;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.TextBox lockedBox;
        private System.Windows.Forms.TextBox contentTypeBox;
        /// <summary>
        /// Drop-down among the property fields; its items and selection are set elsewhere in the
        /// class.
        /// </summary>
        private System.Windows.Forms.ComboBox licenseSlotCombo;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.TextBox mediaIdBox;
        private System.Windows.Forms.TextBox titleIdBox;
        private System.Windows.Forms.Label extraLabel;
        private System.Windows.Forms.TextBox packageTypeBox;
        /// <summary>
        /// One ToolTip instance can give hover text to many controls, each set with its own
        /// SetToolTip call.
        /// </summary>
        private System.Windows.Forms.ToolTip infoTip;
        private System.Windows.Forms.Label detailLabel;
        private System.Windows.Forms.TextBox deviceIdBox;
        private System.Windows.Forms.PictureBox preview;
        /// <summary>
        /// Public top-level layout table, so other classes can reach the panels placed in its
        /// cells.
        /// </summary>
        public System.Windows.Forms.TableLayoutPanel MainLayout;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// SplitContainer has two panels and a draggable divider, so the user can resize the areas
        /// on either side.
        /// </summary>
        private System.Windows.Forms.SplitContainer mainSplitter;
        private System.Windows.Forms.Panel listHost;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripDropDownButton fileMenuButton;
        private System.Windows.Forms.ToolStripMenuItem openItem;
        private System.Windows.Forms.ToolStripMenuItem saveItem;
        private System.Windows.Forms.ToolStripDropDownButton editMenuButton;
        private System.Windows.Forms.ToolStripMenuItem refreshItem;
        private System.Windows.Forms.ToolStripSeparator separatorTop;
        private System.Windows.Forms.ToolStripButton backButton;
        /// <summary>
        /// Text box on the toolbar that holds the filter text.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox filterTextBox;
        private System.Windows.Forms.ToolStripButton forwardButton;
        private System.Windows.Forms.ToolStripButton upButton;
        private System.Windows.Forms.ToolStripButton goButton;
        private System.Windows.Forms.ToolStripMenuItem newFolderItem;
        private System.Windows.Forms.ToolStripSeparator separatorAfterNew;
        private System.Windows.Forms.ToolStripSeparator separatorAfterEdit;
        private System.Windows.Forms.ToolStripLabel filterLabel;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private System.Windows.Forms.ToolStripButton copyButton;
        private System.Windows.Forms.ToolStripSeparator separatorAfterCopy;
        private System.Windows.Forms.ToolStripMenuItem renameItem;
        private System.Windows.Forms.ToolStripLabel sortLabel;
        private System.Windows.Forms.ToolStripMenuItem sortItem;
        private System.Windows.Forms.ColumnHeader extensionHeader;
        private System.Windows.Forms.ToolStripButton cutButton;
        private System.Windows.Forms.ToolStripMenuItem pasteItem;
        private System.Windows.Forms.ToolStripButton undoButton;
        private System.Windows.Forms.ToolStripMenuItem redoItem;
        private System.Windows.Forms.ColumnHeader ownerHeader;
        private System.Windows.Forms.ToolStripSeparator separatorAfterRedo;
        private System.Windows.Forms.ToolStripSeparator separatorAfterPaste;
        private System.Windows.Forms.ColumnHeader createdHeader;
        private System.Windows.Forms.ColumnHeader accessedHeader;
        private System.Windows.Forms.Button mediaIdLookupButton;
        private System.Windows.Forms.Button titleIdLookupButton;
        private System.Windows.Forms.ToolStripMenuItem helpItem;
        private System.Windows.Forms.ToolStripButton aboutButton;
        private System.Windows.Forms.ColumnHeader versionHeader;
        /// <summary>
        /// The items the filter hides: a plain ListView, distinct from the public FileList above.
        /// </summary>
        private System.Windows.Forms.ListView filteredOutList;
        private System.Windows.Forms.ColumnHeader widthHeader;
        private System.Windows.Forms.ColumnHeader depthHeader;
        private System.Windows.Forms.ColumnHeader hiddenHeader;
        private System.Windows.Forms.ColumnHeader readOnlyHeader;
        private System.Windows.Forms.ColumnHeader archiveHeader;
        private System.Windows.Forms.ColumnHeader checksumHeader;
        private System.Windows.Forms.ColumnHeader lengthHeader;
        private System.Windows.Forms.ColumnHeader streamHeader;
        private System.Windows.Forms.ColumnHeader countHeader;
        private System.Windows.Forms.ColumnHeader rankHeader;
        private System.Windows.Forms.ToolStripButton refreshButton;
        private System.Windows.Forms.ToolStripMenuItem bookmarkItem;
        private System.Windows.Forms.ToolStripButton homeButton;
        /// <summary>
        /// Images for the list's small-icon and list views; items point to an image by index or
        /// key, so the image order matters.
        /// </summary>
        private System.Windows.Forms.ImageList smallIcons;
        /// <summary>
        /// Context menu shown on right-click once it is assigned to the tree's ContextMenuStrip
        /// property.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip treeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem expandItem;
        private System.Windows.Forms.ToolStripMenuItem collapseItem;
        private System.Windows.Forms.ToolStripMenuItem copyPathItem;
        private System.Windows.Forms.ToolStripMenuItem openInShellItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesItem;
        private System.Windows.Forms.ToolStripSeparator separatorTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem pinItem;
        private System.Windows.Forms.ToolStripMenuItem unpinItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownItem;
        private System.Windows.Forms.ContextMenuStrip listContextMenu;
        private System.Windows.Forms.ToolStripMenuItem listOpenItem;
        /// <summary>
        /// Images for the list's large-icon view, kept apart from smallIcons because each view size
        /// reads its own ImageList.
        /// </summary>
        private System.Windows.Forms.ImageList largeIcons;
        /// <summary>
        /// WinForms Timer raises Tick on the UI thread, so its handler can touch controls without
        /// Invoke, but long work there freezes the window.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.ToolStripMenuItem exportItem;
        private System.Windows.Forms.ToolStripSeparator separatorExport;
        private System.Windows.Forms.ToolStripSeparator separatorAfterExport;
        private System.Windows.Forms.ToolStripMenuItem exitItem;
        /// <summary>
        /// ShowDialog on this dialog blocks until the user picks a path or cancels, and the chosen
        /// path is read from FileName afterwards.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveDialog;
        /// <summary>
        /// These view and option items are public, so other classes can read their checked state or
        /// toggle them.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem ShowHiddenItem;
        public System.Windows.Forms.ToolStripMenuItem ShowExtensionsItem;
        public System.Windows.Forms.ToolStripButton ViewListButton;
        public System.Windows.Forms.ToolStripButton ViewDetailsButton;
        public System.Windows.Forms.ToolStripMenuItem ThemeItem;
        /// <summary>
        /// Static, so every ExplorerForm instance shares this one value, and it stays set after a
        /// form closes until code assigns it again.
        /// </summary>
        public static System.IO.FileInfo SelectedFile;
        /// <summary>
        /// Static sorter shared by all instances; because there is only one, setting its sort
        /// column or order for one list affects any other list that uses it.
        /// </summary>
        private static ListViewSorter listSorter;
        /// <summary>
        /// Comparison delegate for sorting directories: negative puts the first argument before the
        /// second, zero treats them as equal and positive puts it after.
        /// </summary>
        private static Comparison<DirectoryInfo> directoryComparer;

        /// <summary>
        /// Win32 SetWindowTheme applies a visual style to a window handle; CharSet.Unicode marshals
        /// both strings as UTF-16, ExactSpelling stops the runtime looking for A or W suffixed
        /// names, and the int result is an HRESULT, zero on success.
        /// </summary>
        [DllImport("uxtheme.dll", EntryPoint="SetWindowTheme", CharSet=CharSet.Unicode, ExactSpelling=true)]
        private static extern int SetWindowTheme(IntPtr hwnd, string subAppName, string subIdList);

        /// <summary>
        /// Standard dispose pattern: disposing is true when called from Dispose() and false from a
        /// finalizer, where other managed objects must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Null check because the container may never have been created; without it disposing
            // would throw NullReferenceException.
            if (disposing && (this.components != null))
            {
                // Disposes every component added to the container, such as the timer, tool tip and
                // image lists, releasing their handles.
                this.components.Dispose();
            }
            // Must run in both branches so the base form releases its window handle and disposes
            // its child controls.
            base.Dispose(disposing);
        }
    }
}
