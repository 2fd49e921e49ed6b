using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FileBrowser
{
    /// <summary>
    /// The game of a disc image: its disc file system's default.xex, read as ExecutableInfo reads
    /// it. An image without one gives empty values.
    /// </summary>
    internal class DiscImageInfo
    {
        private const int SectorSize = 2048;
        private const string VolumeMagic = "MICROSOFT*XBOX*MEDIA";
        // Where the game partition begins: a bare file system, then the three disc layouts
        private static readonly long[] PartitionOffsets = { 0, 0x18300000, 0xFD90000, 0x2080000 };

        /// <summary>The image's file name without its extension.</summary>
        public string Game { get; private set; }
        public string MediaID { get; private set; }
        public string TitleID { get; private set; }

        public DiscImageInfo(FileInfo file)
        {
            Game = "";
            MediaID = "";
            TitleID = "";
            using (FileStream stream = file.OpenRead())
            {
                BinaryReader reader = new BinaryReader(stream);
                foreach (long partition in PartitionOffsets)
                {
                    // The volume descriptor, in sector 32: magic, root directory sector and size
                    long volume = partition + 32 * SectorSize;
                    if (volume + 28 > stream.Length)
                        continue;
                    stream.Position = volume;
                    if (Encoding.ASCII.GetString(reader.ReadBytes(20)) != VolumeMagic)
                        continue;
                    uint rootSector = reader.ReadUInt32();
                    uint rootSize = reader.ReadUInt32();

                    long sector = FindFile(reader, partition + (long)rootSector * SectorSize, rootSize, "default.xex");
                    string mediaId, titleId;
                    if (sector >= 0 && ExecutableInfo.ReadIds(stream, partition + sector * SectorSize, out mediaId, out titleId))
                    {
                        Game = Path.GetFileNameWithoutExtension(file.Name);
                        MediaID = mediaId;
                        TitleID = titleId;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The start sector of the named file in a directory, -1 when it is not there. A directory is
        /// a tree of entries: left and right offsets (in 4-byte steps), sector, size, attributes,
        /// name length and name.
        /// </summary>
        private static long FindFile(BinaryReader reader, long directory, uint size, string name)
        {
            if (directory + size > reader.BaseStream.Length)
                return -1;
            Stack<int> pending = new Stack<int>();
            HashSet<int> seen = new HashSet<int>();
            pending.Push(0);
            while (pending.Count > 0)
            {
                int offset = pending.Pop();
                if (offset == 0xFFFF || offset * 4 + 14 > size || !seen.Add(offset))
                    continue;
                reader.BaseStream.Position = directory + offset * 4;
                int left = reader.ReadUInt16();
                int right = reader.ReadUInt16();
                uint sector = reader.ReadUInt32();
                reader.ReadUInt32();
                reader.ReadByte();
                int length = reader.ReadByte();
                if (String.Equals(Encoding.ASCII.GetString(reader.ReadBytes(length)), name, StringComparison.OrdinalIgnoreCase))
                    return sector;
                pending.Push(left);
                pending.Push(right);
            }
            return -1;
        }
    }
}
