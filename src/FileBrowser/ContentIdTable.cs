using System.Collections.Generic;

namespace FileBrowser
{
    /// <summary>
    /// The content IDs the details pane knows, each with its case; filled once by ExplorerForm.
    /// </summary>
    internal static class ContentIdTable
    {
        public static Dictionary<string, int> Lookup;
    }
}
