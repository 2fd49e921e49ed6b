/*
 * Checks that ExecutableInfo and DiscImageInfo read the media and title IDs from hand-built files
 * in fresh temporary folders. It also checks that they take the game name from the folder or from
 * the image's file name. Each test then rewrites its file with unrecognised bytes and expects
 * empty results.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace FileBrowser.Tests
{
    public class ConsoleFileTests
    {
        // An XEX2 header with two optional headers, the second the execution info
        static byte[] Executable()
        {
            byte[] bytes = new byte[0x60];
            Encoding.ASCII.GetBytes("XEX2").CopyTo(bytes, 0);
            // Put writes the highest byte first, so 0x14 gets 00 00 00 02, the count of
            // optional-header entries that follow at 0x18 as eight-byte key and value pairs.
            Put(bytes, 0x14, 2);
            Put(bytes, 0x18, 0x00010100); Put(bytes, 0x1C, 0);
            // The second entry's value, 0x40, is the offset of the block written below. Its first
            // word is the expected media ID, and the word 12 bytes on, at 0x4C, is the expected
            // title ID.
            Put(bytes, 0x20, 0x00040006); Put(bytes, 0x24, 0x40);
            Put(bytes, 0x40, 0x1A2B3C4D);
            Put(bytes, 0x4C, 0x4D5307E6);
            return bytes;
        }

        static void Put(byte[] bytes, int offset, uint value)
        {
            // For example, 0x1A2B3C4D becomes 1A 2B 3C 4D, which the readers are expected to
            // render as the hex text "1A2B3C4D".
            bytes[offset] = (byte)(value >> 24); bytes[offset + 1] = (byte)(value >> 16);
            bytes[offset + 2] = (byte)(value >> 8); bytes[offset + 3] = (byte)value;
        }

        static string TempFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fb" + Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void ExecutableGivesItsIdsAndFolderNameAndNoIdsWhenNotXex2()
        {
            string folder = Directory.CreateDirectory(Path.Combine(TempFolder(), "Some Game")).FullName;
            string path = Path.Combine(folder, "default.xex");
            File.WriteAllBytes(path, Executable());

            ExecutableInfo info = new ExecutableInfo(new FileInfo(path));
            Assert.Equal("1A2B3C4D", info.MediaID);
            Assert.Equal("4D5307E6", info.TitleID);
            Assert.Equal("Some Game", info.GameName);

            File.WriteAllText(path, "not an executable at all, only text");
            Assert.Equal("", new ExecutableInfo(new FileInfo(path)).MediaID);
        }

        [Fact]
        public void DiscImageGivesTheGameAndIdsOfItsDefaultXex()
        {
            // Volume descriptor in sector 32, the root directory in sector 33, default.xex in 34
            byte[] image = new byte[35 * 2048];
            // 0x10000 is 32 × 2048. Unlike Put, BitConverter writes in the machine's byte order,
            // which is little-endian on x86 and x64.
            Encoding.ASCII.GetBytes("MICROSOFT*XBOX*MEDIA").CopyTo(image, 0x10000);
            BitConverter.GetBytes(33u).CopyTo(image, 0x10014);
            BitConverter.GetBytes(2048u).CopyTo(image, 0x10018);
            int root = 33 * 2048;
            // First entry "aaa.bin", its right subtree at offset 5 (20 bytes): "default.xex"
            BitConverter.GetBytes((ushort)0xFFFF).CopyTo(image, root);
            BitConverter.GetBytes((ushort)5).CopyTo(image, root + 2);
            image[root + 13] = 7;
            Encoding.ASCII.GetBytes("aaa.bin").CopyTo(image, root + 14);
            int entry = root + 20;
            BitConverter.GetBytes((ushort)0xFFFF).CopyTo(image, entry);
            BitConverter.GetBytes((ushort)0xFFFF).CopyTo(image, entry + 2);
            BitConverter.GetBytes(34u).CopyTo(image, entry + 4);
            // The name is stored upper-case with its length, 11, at byte 13, yet the test expects
            // the default.xex lookup to find it.
            image[entry + 13] = 11;
            Encoding.ASCII.GetBytes("DEFAULT.XEX").CopyTo(image, entry + 14);
            Executable().CopyTo(image, 34 * 2048);
            string path = Path.Combine(TempFolder(), "My Game.iso");
            File.WriteAllBytes(path, image);

            DiscImageInfo info = new DiscImageInfo(new FileInfo(path));
            Assert.Equal("My Game", info.Game);
            Assert.Equal("1A2B3C4D", info.MediaID);
            Assert.Equal("4D5307E6", info.TitleID);

            // 4096 zero bytes lack the volume descriptor's text, so both the game and the title ID
            // are expected to be empty.
            File.WriteAllBytes(path, new byte[4096]);
            info = new DiscImageInfo(new FileInfo(path));
            Assert.Equal("", info.Game);
            Assert.Equal("", info.TitleID);
        }
    }
}
