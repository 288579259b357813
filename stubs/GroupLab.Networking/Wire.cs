// Stand-in for GroupLab.Networking (not to be had here): the wire shared by the
// SharedDictionary client and the DictionaryServer, one message a frame over TCP.
// Client to server: 'O' name (open that dictionary), 'S' key value (set), 'G' key (get).
// Server to client: 'V' found value (the answer to a get or set), 'N' key (a key was set).
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GroupLab.Networking
{
    internal static class Wire
    {
        public const int Port = 47011;

        public static byte[] Pack(object value)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, value);
            return stream.ToArray();
        }

        public static object Unpack(byte[] data)
        {
            return new BinaryFormatter().Deserialize(new MemoryStream(data));
        }

        public static void WriteBytes(BinaryWriter writer, byte[] data)
        {
            writer.Write(data.Length);
            writer.Write(data);
        }

        public static byte[] ReadBytes(BinaryReader reader)
        {
            return reader.ReadBytes(reader.ReadInt32());
        }
    }
}
