using App.Errors;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace FileBrowser
{
	/// <summary>
	/// The manipulation of a STFS package.
	/// Reading saved or profile data from Xbox 360
	/// memory cards - all contents
	/// </summary>
	internal class PackageReader
	{
		///////////////////
		// PRIVATE FIELDS
		///////////////////

		private string game,
			title,
			description,
			path,
			titleId,
			consoleId,
			contentId,
			internalFilename,
			contentType,
			mediaId,
			deviceId,
			packageType,
			tuVersion;

		private bool isLive,
			locked;

		private string[] licenseSlots;

		private MemoryStream thumbnail;

		private static BinaryReader reader;

		///////////////////
		// PROPERTIES
		///////////////////
		/// <summary>
		/// True if the content is a live
		/// package.
		/// </summary>
		public bool IsLive
		{
			get { return isLive; }
		}

		/// <summary>
		/// The version the game was
		/// built under for content
		/// compatibility.
		/// </summary>
		public string TUVersion
		{
			get { return tuVersion; }
		}

		/// <summary>
		/// The magic of the package
		/// as text.
		/// </summary>
		public string PackageType
		{
			get { return packageType; }
		}

		/// <summary>
		/// The game of the content
		/// being read from.
		/// </summary>
		public string Game
		{
			get { return game; }
		}

		/// <summary>
		/// The title of the content.
		/// </summary>
		public string Title
		{
			get { return title; }
		}

		/// <summary>
		/// The description of the content.
		/// </summary>
		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// The path of the content file.
		/// </summary>
		public string Path
		{
			get { return path; }
		}

		/// <summary>
		/// Is the content locked?
		/// </summary>
		public bool Locked
		{
			get { return locked; }
		}

		/// <summary>
		/// The title ID of the content.
		/// </summary>
		public string TitleId
		{
			get { return titleId; }
		}

		/// <summary>
		/// The media ID of the content.
		/// </summary>
		public string MediaId
		{
			get { return mediaId; }
		}

		/// <summary>
		/// The console ID of the content.
		/// </summary>
		public string ConsoleId
		{
			get { return consoleId; }
		}

		/// <summary>
		/// The content ID of the content.
		/// </summary>
		public string ContentId
		{
			get { return contentId; }
		}

		/// <summary>
		/// Device ID for content that requires
		/// a device in order to play.
		/// </summary>
		public string DeviceId
		{
			get { return deviceId; }
		}

		/// <summary>
		/// The type of content
		/// this instance represents.
		/// </summary>
		public string ContentType
		{
			get { return contentType; }
		}

		/// <summary>
		/// The internal filename of
		/// the content, specific.
		/// </summary>
		public string InternalFilename
		{
			get { return internalFilename; }
		}

		/// <summary>
		/// All license slots that contain
		/// each individual result of this
		/// data read.
		/// </summary>
		public string[] LicenseSlots
		{
			get { return licenseSlots; }
		}

		/// <summary>
		/// Thumbnail of STFS package
		/// if it has one, try to utilize
		/// the memory stream in managed
		/// environments.
		/// </summary>
		public MemoryStream Thumbnail
		{
			get
			{
				return thumbnail;
			}
		}

		////////////////////
		// INTERNAL CODE
		////////////////////
		/// <summary>
		/// Create an instance of the STFS class.
		/// </summary>
		/// <param name="file">
		/// Content being read.
		/// </param>
		public PackageReader(string file)
		{
			licenseSlots = new string[16];
			path = file;

			init();
		}

		// Constructor for database retrieval information.
		public PackageReader(bool isLive, string game, string title, string consoleId, string description, string filename, bool locked, string titleId, string contentId, string internalFilename, string[] licenseSlots, string contentType, string mediaId, string deviceId, string packageType, string tuVersion, System.IO.MemoryStream thumbnail)
		{
			this.isLive = isLive;

			this.game = game;

			this.title = title;

			this.consoleId = consoleId;

			this.description = description;

			this.path = filename;
			this.locked = locked;
			this.titleId = titleId;
			this.mediaId = mediaId;
			this.contentId = contentId;
			this.deviceId = deviceId;
			this.contentType = contentType;
			this.internalFilename = internalFilename;
			this.licenseSlots = licenseSlots;
			this.thumbnail = thumbnail;
			this.tuVersion = tuVersion;
			this.packageType = packageType;
		}


		private void init()
		{
			bool IsValid = File.Exists(path);

			while (IsValid)
			{
				using (FileStream fs = System.IO.File.OpenRead(path))
				{
					// Open a content stream for initialization.
					reader = new BinaryReader(fs);

					isLive = ReadLiveFlag(path);
					game = ReadGame(path);
					title = ReadTitle(path);
					description = ReadDescription(path);
					locked = ReadLocked(path);
					titleId = ReadTitleId(path);
					contentId = ReadContentId(path);
					consoleId = ReadConsoleId(path);
					mediaId = ReadMediaId(path);
					contentType = ReadContentType(path);
					deviceId = ReadDeviceId(path);
					packageType = ReadPackageType(path);
					internalFilename = ReadInternalFilename(path);
					licenseSlots = ReadLicenseSlots(path);
					thumbnail = ReadThumbnail(path);
					tuVersion = ReadTuVersion(path);
					reader.Close();
				}
				IsValid = false;
			}
		}

		/// <summary>
		/// Converts a Hex string to its text value.
		/// </summary>
		/// <param name="strID">
		/// The ID being converted in HEX.
		/// </param>
		/// <returns>
		/// The ID as text.
		/// </returns>
		private static string HexToString(string strID)
		{
			StringBuilder sReturn = new StringBuilder();

			for (int z = 0; z <= strID.Length - 2; z += 2)
			{
				// Calculation (Set hex value to char).
				sReturn.Append(Convert.ToString(Convert.ToChar(int.Parse(strID.Substring(z, 2), System.Globalization.NumberStyles.HexNumber))));
			}

			return sReturn.ToString();
		}

		/// <summary>
		/// Indicate a live package in this
		/// STFS manager.
		/// </summary>
		/// <param name="Filepath">
		/// The path to the profile being read.
		/// </param>
		/// <returns>
		/// Live "True" or "False".
		/// </returns>
		public static bool ReadLiveFlag(string Filepath)
		{
			bool IsLive = false;

			reader.BaseStream.Position = 0;

			byte[] FileMagic = reader.ReadBytes(4);

			string str = null;

			// HEX --> STR
			str = BitConverter.ToString(FileMagic).Replace(Strings.bof(","), string.Empty);

			if (str == Strings.bof(""))
			{
				IsLive = true;
			}
			if (str == Strings.bof(""))
			{
				IsLive = true;
			}
			if (str == Strings.bof(""))
			{
				IsLive = true;
			}


			return IsLive;

		}

		public static string ReadTuVersion(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0x9724;

			byte[] Version = reader.ReadBytes(1);

			// HEX --> STR
			str = BitConverter.ToString(Version);
			Int16 intVersion = Int16.Parse(str, System.Globalization.NumberStyles.HexNumber);
			str = intVersion.ToString();

			return str;
		}

		public static string ReadPackageType(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0;

			byte[] FileMagic = reader.ReadBytes(4);
			str = BitConverter.ToString(FileMagic).Replace(Strings.bof(","), string.Empty);

			str = HexToString(str);

			return str;
		}

		public static string ReadGame(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0x1691;

			byte[] Game = reader.ReadBytes(0x80);

			// HEX --> STR
			str = Encoding.BigEndianUnicode.GetString(Game).Replace(Strings.bof("\x1"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("ã"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("‟"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("£"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("Ã"), Strings.bof(""));

			return str;
		}

		public static string ReadTitle(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0x411;

			byte[] Title = reader.ReadBytes(0x80);

			// HEX --> STR
			str = Encoding.BigEndianUnicode.GetString(Title).Replace(Strings.bof("\x1"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("ã"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("‟"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("£"), Strings.bof(""));
			str = Regex.Replace(str, Strings.bof("Ã"), Strings.bof(""));

			return str;
		}

		public static string ReadDescription(string path)
		{
			string str = null;

			reader.BaseStream.Position = 0xD11;

			byte[] Desc = reader.ReadBytes(0x100);

			// HEX --> STR
			str = Encoding.BigEndianUnicode.GetString(Desc).Replace(Strings.bof("\x1"), Strings.bof(""));

			return str;
		}

		public static string ReadTitleId(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0x360;

			byte[] sTitleID = reader.ReadBytes(4);
			str = BitConverter.ToString(sTitleID).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static string ReadConsoleId(string path)
		{
			string str = null;

			reader.BaseStream.Position = 6;

			byte[] ConsoleId = reader.ReadBytes(5);
			str = BitConverter.ToString(ConsoleId).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static string ReadDeviceId(string path)
		{
			string str = null;

			reader.BaseStream.Position = 0x3FD;

			byte[] DeviceId = reader.ReadBytes(0x14);
			str = BitConverter.ToString(DeviceId).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static string ReadContentId(string path)
		{
			string str = null;

			reader.BaseStream.Position = 0x344;

			byte[] ContentId = reader.ReadBytes(4);
			str = BitConverter.ToString(ContentId).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static string ReadMediaId(string path)
		{
			string str = null;

			reader.BaseStream.Position = 0x354;

			byte[] MediaID = reader.ReadBytes(4);
			str = BitConverter.ToString(MediaID).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static string ReadContentType(string Filepath)
		{
			string str = null;

			reader.BaseStream.Position = 0x344;

			byte[] MagicHex = reader.ReadBytes(4);
			str = BitConverter.ToString(MagicHex).Replace(Strings.bof(","), string.Empty);

			string sMagic = Strings.bof("");

			// HEX --> STR
			if (str == Strings.bof("XEX2"))
				sMagic = Strings.bof("XEX2");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XEX2");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("QŬɦͯѤ");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XEX2");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("LIVE");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XDKS");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XDKN");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XM2H");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("XRSA");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("D");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("P");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("O");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("");
			if (str == Strings.bof(""))
				sMagic = Strings.bof("");

			return sMagic;
		}

		public static string ReadInternalFilename(string Filepath)
		{
			string nameHex = null;
			string titleIdHex = null;

			reader.BaseStream.Position = 0x32C;

			byte[] FilenameHex = reader.ReadBytes(0x14);
			nameHex = BitConverter.ToString(FilenameHex).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x360;

			byte[] bHexValue = reader.ReadBytes(1);
			titleIdHex = BitConverter.ToString(bHexValue).Replace(Strings.bof(","), string.Empty);

			return nameHex + titleIdHex;
		}

		public static string[] ReadLicenseSlots(string path)
		{
			string[] str = new string[16];

			reader.BaseStream.Position = 0x22C; // License Slot[1]

			byte[] Slot1 = reader.ReadBytes(0x10);
			str[0] = BitConverter.ToString(Slot1).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x23C; // License Slot[2]

			byte[] Slot2 = reader.ReadBytes(0x10);
			str[1] = BitConverter.ToString(Slot2).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x24C; // License Slot[3]

			byte[] Slot3 = reader.ReadBytes(0x10);
			str[2] = BitConverter.ToString(Slot3).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x25C; // License Slot[4]

			byte[] Slot4 = reader.ReadBytes(0x10);
			str[3] = BitConverter.ToString(Slot4).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x26C; // License Slot[5]

			byte[] Slot5 = reader.ReadBytes(0x10);
			str[4] = BitConverter.ToString(Slot5).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x27C; // License Slot[6]

			byte[] Slot6 = reader.ReadBytes(0x10);
			str[5] = BitConverter.ToString(Slot6).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x28C; // License Slot[7]

			byte[] Slot7 = reader.ReadBytes(0x10);
			str[6] = BitConverter.ToString(Slot7).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x29C; // License Slot[8]

			byte[] Slot8 = reader.ReadBytes(0x10);
			str[7] = BitConverter.ToString(Slot8).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2AC; // License Slot[9]

			byte[] Slot9 = reader.ReadBytes(0x10);
			str[8] = BitConverter.ToString(Slot9).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2BC; // License Slot[10]

			byte[] Slot10 = reader.ReadBytes(0x10);
			str[9] = BitConverter.ToString(Slot10).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2CC; // License Slot[11]

			byte[] Slot11 = reader.ReadBytes(0x10);
			str[10] = BitConverter.ToString(Slot11).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2DC; // License Slot[12]

			byte[] Slot12 = reader.ReadBytes(0x10);
			str[11] = BitConverter.ToString(Slot12).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2EC; // License Slot[13]

			byte[] Slot13 = reader.ReadBytes(0x10);
			str[12] = BitConverter.ToString(Slot13).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x2FC; // License Slot[14]

			byte[] Slot14 = reader.ReadBytes(0x10);
			str[13] = BitConverter.ToString(Slot14).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x30C; // License Slot[15]

			byte[] Slot15 = reader.ReadBytes(0x10);
			str[14] = BitConverter.ToString(Slot15).Replace(Strings.bof(","), string.Empty);

			reader.BaseStream.Position = 0x31C; // License Slot[16]

			byte[] Slot16 = reader.ReadBytes(0x10);
			str[15] = BitConverter.ToString(Slot16).Replace(Strings.bof(","), string.Empty);

			return str;
		}

		public static MemoryStream ReadThumbnail(string path)
		{
			MemoryStream memoryStream = null;

			reader.BaseStream.Position = 0x171A;

			byte[] ImageStream = reader.ReadBytes(0x4000);

			memoryStream = new MemoryStream(ImageStream);

			return memoryStream;
		}

		public static bool ReadLocked(string Filename)
		{
			bool IsLocked = true;

			string[] Slots = ReadLicenseSlots(Filename);

			if (Slots[0].Substring(0, 16) == Strings.bof(""))
			{
				IsLocked = false;
			}
			if (Slots[1].Substring(0, 16) == Strings.bof(""))
			{
				IsLocked = false;
			}

			return IsLocked;
		}

		~PackageReader()
		{
		}

	}
	public class SqliteConnectionHolder
	{
		public System.Data.SQLite.SQLiteConnection Connection = new System.Data.SQLite.SQLiteConnection();
	}
}
