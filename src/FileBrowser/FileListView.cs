namespace FileBrowser
{
    /// <summary>
    /// The list of content files in the main window.
    /// </summary>
    public class FileListView : System.Windows.Forms.ListView
    {
    }
}
