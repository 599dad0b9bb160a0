// Stand-in for XNA 3.1 networking packets (Microsoft.Xna.Framework.Net): PacketWriter and PacketReader
// as binary writer/reader over a stream (a MemoryStream unless one is given). No network sessions.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        public PacketWriter(Stream stream) : base(stream) { }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        public PacketReader(Stream stream) : base(stream) { }
    }
}
