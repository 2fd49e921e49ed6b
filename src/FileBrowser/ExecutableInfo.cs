using System;
using System.IO;
using System.Text;

namespace FileBrowser
{
    /// <summary>
    /// The IDs in a default.xex: its XEX2 header's execution info holds the media ID and the title
    /// ID. A file that is not XEX2 gives empty IDs.
    /// </summary>
    internal class ExecutableInfo
    {
        private const uint ExecutionInfoKey = 0x00040006;

        public string MediaID { get; private set; }
        public string TitleID { get; private set; }
        /// <summary>The name of the folder that holds the file.</summary>
        public string GameName { get; private set; }

        public ExecutableInfo(FileInfo file)
        {
            string mediaId, titleId;
            using (FileStream stream = file.OpenRead())
                ReadIds(stream, 0, out mediaId, out titleId);
            MediaID = mediaId;
            TitleID = titleId;
            GameName = file.Directory.Name;
        }

        /// <summary>
        /// Reads the IDs of the XEX2 executable that begins at start; false, with empty IDs, when
        /// there is none.
        /// </summary>
        internal static bool ReadIds(Stream stream, long start, out string mediaId, out string titleId)
        {
            mediaId = "";
            titleId = "";
            BinaryReader reader = new BinaryReader(stream);
            if (start + 0x18 > stream.Length)
                return false;
            stream.Position = start;
            if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "XEX2")
                return false;

            // The optional headers follow their count, each a key and a value
            stream.Position = start + 0x14;
            uint count = ReadBigEndian(reader);
            for (uint i = 0; i < count && stream.Position + 8 <= stream.Length; i++)
            {
                uint key = ReadBigEndian(reader);
                uint value = ReadBigEndian(reader);
                if (key != ExecutionInfoKey)
                    continue;
                if (start + value + 16 > stream.Length)
                    return false;
                // Execution info: media ID, version, base version, title ID
                stream.Position = start + value;
                mediaId = BitConverter.ToString(reader.ReadBytes(4)).Replace("-", "");
                stream.Position = start + value + 12;
                titleId = BitConverter.ToString(reader.ReadBytes(4)).Replace("-", "");
                return true;
            }
            return false;
        }

        private static uint ReadBigEndian(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(4);
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }
    }
}
