/*
 * Holds the fixed texts the main window uses for its status bar, its question dialogs and the
 * exported list, as public static readonly fields for other code to read. Most are plain literals;
 * the root-folder text and the drive-path default are computed through Strings when the class is
 * initialised.
 */
namespace ContentManager.Properties
{
    /// <summary>
    /// The main window's fixed texts.
    /// </summary>
    internal static class MagicStrings
    {
        public static readonly string emptyString = "";
        public static readonly string space = " ";
        public static readonly string tab = "\t";
        public static readonly string newLine = "\n";

        /// <summary>The root node's text and the separator after it, as a tree path begins.</summary>
        public static readonly string openRootFolder = Strings.bof("k") + "\\";
        /// <summary>
        /// Unlike its neighbours, this default is the result of Strings.Decrypt rather than a
        /// literal.
        /// </summary>
        public static readonly string defaultFSDDrivePath = Strings.Decrypt(">");

        // The status bar's checked count and total, kept matching its regexes.
        public static readonly string of = " of";
        public static readonly string totaling = " Totaling: ";
        /// <summary>
        /// The status test in ExplorerFormTests expects text such as "3 files Checked:  2 of 3
        /// Totaling: 4 MB", in which totaling and megaByte appear unchanged.
        /// </summary>
        public static readonly string megaByte = " MB";

        public static readonly string enumerateFileStatus = "Reading files...";
        public static readonly string enumerateFolderStatus = "Reading folders...";

        public static readonly string includeFSDDriveText = "Add drive folder";
        public static readonly string includeFSDDriveTextMissing = "Drive folder not set";
        public static readonly string includeFSDDriveTitle = "Add the drive folder to the tree?";
        public static readonly string includeFSDDriveCaption = "The drive folder is the one set in the settings.";
        public static readonly string includeFSDDriveSubText = "Set it under Tools, Settings.";
        public static readonly string warningMessage = "Warning";
        public static readonly string addRootFolderTitle = "The drive folder could not be added.";
        public static readonly string readContentFromFSD = "Error while reading the drive folder: ";

        public static readonly string finePrint = "File Browser";
        public static readonly string export = "Export the list";
        public static readonly string exportCaptionNoContent = "The list is empty.";
        public static readonly string exportSubTextNoContent = "Load a folder first.";
        /// <summary>
        /// A SaveFileDialog filter is made of description and pattern pairs separated by "|". This
        /// one has two entries, with text files first.
        /// </summary>
        public static readonly string exportSaveFilter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
        /// <summary>
        /// The export test reads the written list back under this same name, in the folder the save
        /// dialog starts in.
        /// </summary>
        public static readonly string exportFilename = "FileList.txt";
        /// <summary>
        /// Ten column titles, each set between two tabs and ended by the platform's newline. The
        /// export test expects each data row to wrap its values the same way, starting
        /// "\tone\t\tAlpha\t".
        /// </summary>
        public static readonly string exportColumnHeader = "\tFile name\t\tGame\t\tTitle\t\tTitle ID\t\tSize (MB)\t\tFolder\t\tInstalled\t\tLocked\t\tContent type\t\tDescription\t" + System.Environment.NewLine;
        public static readonly string exportCaptionWithContent = "The list was saved to ";
        public static readonly string exportSubTextWithContent = "Its columns are separated by tabs.";
        // Given as the check box text, which these two dialogs leave out.
        public static readonly string moreExportSubTextWithContent = "";
        public static readonly string exportCaptionException = "The list could not be saved.";

        public static readonly string selectDriveFolderText = "Load drive folder";
        public static readonly string selectDriveFolderTitle = "Load the files of the drive folder?";
        public static readonly string selectDriveFolderCaption = "This folder is on the console's drive.";
        public static readonly string selectDriveFolderDetails = "Reading many files from the drive can take a while.";
        public static readonly string selectDriveFolderSubText = "Answer No to keep the list as it is.";
        public static readonly string selectDriveFolderMoreSubText = "";
    }
}
