/*
 * Holds one parsed directory-listing entry. The constructor copies the raw line, name, size,
 * folder flag and modification time into fields that are only read afterwards, and Owner is the
 * one value a caller can change later.
 */
using System;

namespace App.Errors
{
    /// <summary>
    /// One entry of a directory listing.
    /// </summary>
    public class TimeEntry
    {
        private string raw;
        private string name;
        private long size;
        private bool isFolder;
        private DateTime lastModified;
        /// <summary>
        /// The constructor doesn't set this, so it stays null until a caller assigns Owner.
        /// </summary>
        private string owner;

        /// <param name="kind">The listing kind of the parser that read the entry; not kept.</param>
        public TimeEntry(int kind, string raw, string name, long size, bool isFolder, ref DateTime lastModified)
        {
            this.raw = raw;
            this.name = name;
            this.size = size;
            this.isFolder = isFolder;
            // DateTime is a value type, so the field keeps its own copy even though it arrives by
            // ref; later changes to the caller's variable don't reach it.
            this.lastModified = lastModified;
        }

        public string Raw
        {
            get { return raw; }
        }

        public string Name
        {
            get { return name; }
        }

        public long Size
        {
            get { return size; }
        }

        public bool IsFolder
        {
            get { return isFolder; }
        }

        public DateTime LastModified
        {
            get { return lastModified; }
        }

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
    }
}
