// Small working replacement for the Hazel networking library's messages: the writer really writes the
// values, and a reader made from those bytes reads them back. Nothing is sent over a network.
using System.IO;

namespace Hazel
{
    public enum SendOption : byte { Reliable = 1 }

    public class MessageWriter
    {
        private readonly BinaryWriter writer = new BinaryWriter(new MemoryStream());

        public void Write(string value) => writer.Write(value);
        public void Write(float value) => writer.Write(value);
        public void Write(bool value) => writer.Write(value);
        public void EndMessage() => writer.Flush();
        public byte[] ToByteArray() => ((MemoryStream) writer.BaseStream).ToArray();
    }

    public class MessageReader
    {
        private readonly BinaryReader reader;

        public MessageReader(byte[] buffer) => reader = new BinaryReader(new MemoryStream(buffer));

        public string ReadString() => reader.ReadString();
        public float ReadSingle() => reader.ReadSingle();
        public bool ReadBoolean() => reader.ReadBoolean();
    }
}
