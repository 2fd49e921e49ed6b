/*
 * Copies a directory tree recursively. At each level it creates the destination if absent, copies
 * that level's files, then recreates each subdirectory under the destination and copies it by the
 * same method.
 */
using System.IO;
using System.Collections.Generic;

namespace FileBrowser
{
    public static class DirectoryCopyExtensions
    {
        // ***************************************************************
        // Method: CopyDirectory
        // ***************************************************************
        public static void CopyDirectory(this DirectoryInfo SourceDirectory, DirectoryInfo DestinationDirectory)
        {
            if (Directory.Exists(DestinationDirectory.FullName) == false)
            {
                Directory.CreateDirectory(DestinationDirectory.FullName);
            }

            // Copy the Source Directory Files to the Destination Directory
            var SourceFiles = SourceDirectory.GetFiles();
            foreach(var file in SourceFiles)
            {
                // Passing true replaces a same-named file already in the destination instead of
                // throwing.
                file.CopyTo(System.IO.Path.Combine(DestinationDirectory.ToString(), file.Name), true);
            }

            // Recursively copy the sub directories
            var SourceDirectories = SourceDirectory.GetDirectories();
            foreach (var dir in SourceDirectories)
            {
                // Returns the existing subdirectory if one is already there, so a rerun merges
                // into an earlier copy.
                var NextDestination = DestinationDirectory.CreateSubdirectory(dir.Name);
                CopyDirectory(dir, NextDestination);
            }

        }
    }

}
