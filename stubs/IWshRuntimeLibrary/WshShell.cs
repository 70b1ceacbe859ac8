// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary), which is COM and has no
// counterpart here. Only the members that IconChangeTool calls: a shortcut is read from and saved
// to a real .lnk file, a subset of MS-SHLLINK (header, LinkInfo with a local path, StringData).
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasIconLocation = 0x40, IsUnicode = 0x80;
        static readonly Guid LinkCLSID = new Guid("00021401-0000-0000-C000-000000000046");
        readonly string pathLink;

        public string TargetPath { get; set; } = "";
        /// <summary>
        /// Keeps the string exactly as it is set or as it is stored in the file, whereas the real
        /// IWshShortcut reads it back with an icon index after a comma, such as ",0".
        /// </summary>
        public string IconLocation { get; set; } = "";

        public WshShortcut(string PathLink)
        {
            pathLink = PathLink;
            if (File.Exists(PathLink))
            {
                Read(File.ReadAllBytes(PathLink));
            }
        }

        /// <summary>
        /// Only the local base path and the icon string are taken from the file. The item ID list,
        /// network paths, name, arguments and working directory are skipped, so the next Save
        /// writes a link without them, whereas the real shortcut keeps what it loaded.
        /// </summary>
        void Read(byte[] data)
        {
            var reader = new BinaryReader(new MemoryStream(data));
            reader.BaseStream.Position = 0x14;
            int flags = reader.ReadInt32();
            reader.BaseStream.Position = 0x4C;
            if ((flags & HasLinkTargetIDList) != 0)
            {
                reader.BaseStream.Position += reader.ReadUInt16();
            }
            if ((flags & HasLinkInfo) != 0)
            {
                int start = (int)reader.BaseStream.Position;
                int size = reader.ReadInt32();
                reader.ReadInt32();
                int infoFlags = reader.ReadInt32();
                reader.ReadInt32();
                int localBasePath = reader.ReadInt32();
                reader.ReadInt32();
                int commonPathSuffix = reader.ReadInt32();
                if ((infoFlags & 0x1) != 0)
                {
                    TargetPath = Ansi(data, start + localBasePath) + Ansi(data, start + commonPathSuffix);
                }
                reader.BaseStream.Position = start + size;
            }
            // NAME, RELATIVE_PATH, WORKING_DIR, COMMAND_LINE_ARGUMENTS, then ICON_LOCATION.
            for (int flag = 0x4; flag <= HasIconLocation; flag <<= 1)
            {
                if ((flags & flag) != 0)
                {
                    int count = reader.ReadUInt16();
                    string text = (flags & IsUnicode) != 0
                        ? Encoding.Unicode.GetString(reader.ReadBytes(count * 2))
                        : Encoding.Default.GetString(reader.ReadBytes(count));
                    if (flag == HasIconLocation)
                    {
                        IconLocation = text;
                    }
                }
            }
        }

        static string Ansi(byte[] data, int offset)
        {
            int end = Array.IndexOf(data, (byte)0, offset);
            return Encoding.Default.GetString(data, offset, end - offset);
        }

        public void Save()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            bool hasIcon = !string.IsNullOrEmpty(IconLocation);
            writer.Write(0x4C);
            writer.Write(LinkCLSID.ToByteArray());
            writer.Write(HasLinkInfo | IsUnicode | (hasIcon ? HasIconLocation : 0));
            writer.Write(new byte[4 + 3 * 8 + 4 + 4]);
            writer.Write(1);
            writer.Write(new byte[2 + 10]);

            // LinkInfo: header, VolumeID with an empty label, LocalBasePath, empty CommonPathSuffix.
            byte[] basePath = Encoding.Default.GetBytes(TargetPath + "\0");
            const int volumeIDSize = 0x11;
            writer.Write(0x1C + volumeIDSize + basePath.Length + 1);
            writer.Write(0x1C);
            writer.Write(0x1);
            writer.Write(0x1C);
            writer.Write(0x1C + volumeIDSize);
            writer.Write(0);
            writer.Write(0x1C + volumeIDSize + basePath.Length);
            writer.Write(volumeIDSize);
            writer.Write(3);
            writer.Write(0);
            writer.Write(0x10);
            writer.Write((byte)0);
            writer.Write(basePath);
            writer.Write((byte)0);

            if (hasIcon)
            {
                writer.Write((ushort)IconLocation.Length);
                writer.Write(Encoding.Unicode.GetBytes(IconLocation));
            }
            writer.Write(0);
            File.WriteAllBytes(pathLink, stream.ToArray());
        }
    }
}
