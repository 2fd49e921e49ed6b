using System;
using System.IO;

namespace FileBrowser
{
    /// <summary>
    /// Holds the details of one copy; every field starts empty or false, so callers must set
    /// SourceFile and TargetDirectory before use.
    /// </summary>
    public class CopyRequest
    {
        // The file to be copied
        public FileInfo SourceFile = null;

        // The directory to copy into
        public DirectoryInfo TargetDirectory = null;

        // Flag Signifying if subdirectories are included
        public Boolean IncludeSubdirectories = false;

        // Flag Signifying if existing files are overwritten
        public Boolean OverwriteExisting = false;

        // Brief label for displays and reports
        public string Label = "";

        // Default Construtor
        public CopyRequest() { }
    }
}
