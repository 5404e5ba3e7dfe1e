// Stand-in for tabtoy's C# runtime DataReader (tabtoy table exporter): reads the binary table format described in README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace tabtoy
{
    /// <summary>
    /// Reads a table file: a header ("TABTOY" then int32 version 1), then fields until the end of the
    /// stream. A field is an int32 tag, (type &lt;&lt; 16) | field index, followed by its value; all
    /// numbers are little-endian. A struct value is an int32 byte length followed by its own fields,
    /// so ReadTag returns -1 at the end of the struct as it does at the end of the table.
    /// </summary>
    public class DataReader
    {
        public const string Magic = "TABTOY";
        public const int Version = 1;

        // Value types carried in the high 16 bits of a tag.
        public const int TypeInt32 = 1;
        public const int TypeInt64 = 2;
        public const int TypeUInt32 = 3;
        public const int TypeUInt64 = 4;
        public const int TypeFloat = 5;
        public const int TypeString = 6;
        public const int TypeBool = 7;
        public const int TypeEnum = 8;
        public const int TypeDouble = 9;
        public const int TypeStruct = 10;

        private readonly Stream _stream;
        private readonly byte[] _buffer = new byte[8];

        // Bytes read so far; works on streams that cannot seek.
        private long _position;

        // End positions of the structs being read, innermost last.
        private readonly Stack<long> _structEnds = new Stack<long>();

        // The last tag returned and the position just after it: if the caller reads no value for
        // it (a tag that matches no case), the next ReadTag skips that value.
        private int _lastTag = -1;
        private long _afterLastTag = -1;

        public DataReader(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            _stream = stream;
        }

        /// <summary>
        /// Reads and checks the header; false when the magic or the version is wrong or the stream
        /// is too short.
        /// </summary>
        public bool ReadHeader()
        {
            byte[] magic = Encoding.ASCII.GetBytes(Magic);
            byte[] read = new byte[magic.Length];
            if (ReadAtMost(read, read.Length) != read.Length)
            {
                return false;
            }

            for (int i = 0; i < magic.Length; i++)
            {
                if (read[i] != magic[i])
                {
                    return false;
                }
            }

            if (ReadAtMost(_buffer, 4) != 4)
            {
                return false;
            }

            return BitConverter.ToInt32(LittleEndian(_buffer, 4), 0) == Version;
        }

        /// <summary>
        /// The next field's tag, or -1 at the end of the current struct or of the table.
        /// </summary>
        public int ReadTag()
        {
            if (_lastTag != -1 && _position == _afterLastTag)
            {
                SkipValue(_lastTag);
            }

            _lastTag = -1;

            if (_structEnds.Count > 0)
            {
                long end = _structEnds.Peek();
                if (_position >= end)
                {
                    return -1;
                }
            }
            else
            {
                int first = _stream.ReadByte();
                if (first == -1)
                {
                    return -1;
                }

                _position++;
                _buffer[0] = (byte)first;
                ReadExactly(_buffer, 1, 3);
                return RememberTag(BitConverter.ToInt32(LittleEndian(_buffer, 4), 0));
            }

            return RememberTag(ReadInt32());
        }

        public int ReadInt32()
        {
            ReadExactly(_buffer, 0, 4);
            return BitConverter.ToInt32(LittleEndian(_buffer, 4), 0);
        }

        public long ReadInt64()
        {
            ReadExactly(_buffer, 0, 8);
            return BitConverter.ToInt64(LittleEndian(_buffer, 8), 0);
        }

        public float ReadFloat()
        {
            ReadExactly(_buffer, 0, 4);
            return BitConverter.ToSingle(LittleEndian(_buffer, 4), 0);
        }

        /// <summary>
        /// An int32 byte length, then that many bytes of UTF-8.
        /// </summary>
        public string ReadString()
        {
            int length = ReadInt32();
            if (length < 0)
            {
                throw new InvalidDataException("tabtoy: negative string length " + length);
            }

            byte[] bytes = new byte[length];
            ReadExactly(bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// An enum is carried as its int32 value.
        /// </summary>
        public T ReadEnum<T>()
        {
            int value = ReadInt32();
            return (T)Enum.ToObject(typeof(T), value);
        }

        /// <summary>
        /// An int32 byte length, then the struct's fields, read by handler until ReadTag gives -1.
        /// Fields the handler leaves unread are skipped.
        /// </summary>
        public T ReadStruct<T>(DeserializeHandler<T> handler) where T : class, new()
        {
            int length = ReadInt32();
            long end = _position + length;
            if (length < 0 || (_structEnds.Count > 0 && end > _structEnds.Peek()))
            {
                throw new InvalidDataException("tabtoy: bad struct length " + length);
            }

            T element = new T();
            _structEnds.Push(end);
            _lastTag = -1;
            try
            {
                handler(element, this);
            }
            finally
            {
                _structEnds.Pop();
            }

            if (_position > end)
            {
                throw new InvalidDataException("tabtoy: struct read past its length");
            }

            Skip(end - _position);
            _lastTag = -1;
            return element;
        }

        private int RememberTag(int tag)
        {
            _lastTag = tag;
            _afterLastTag = _position;
            return tag;
        }

        private void SkipValue(int tag)
        {
            switch (tag >> 16)
            {
                case TypeInt32:
                case TypeUInt32:
                case TypeFloat:
                case TypeEnum:
                    Skip(4);
                    break;
                case TypeInt64:
                case TypeUInt64:
                case TypeDouble:
                    Skip(8);
                    break;
                case TypeBool:
                    Skip(1);
                    break;
                case TypeString:
                case TypeStruct:
                    Skip(ReadInt32());
                    break;
                default:
                    throw new InvalidDataException("tabtoy: unknown field type in tag 0x" + tag.ToString("x"));
            }
        }

        private void Skip(long count)
        {
            if (count < 0)
            {
                throw new InvalidDataException("tabtoy: negative length " + count);
            }

            byte[] scratch = new byte[Math.Min(count, 4096)];
            while (count > 0)
            {
                int n = (int)Math.Min(count, scratch.Length);
                ReadExactly(scratch, 0, n);
                count -= n;
            }
        }

        private void ReadExactly(byte[] buffer, int offset, int count)
        {
            if (_structEnds.Count > 0 && _position + count > _structEnds.Peek())
            {
                throw new InvalidDataException("tabtoy: value runs past the end of its struct");
            }

            while (count > 0)
            {
                int n = _stream.Read(buffer, offset, count);
                if (n <= 0)
                {
                    throw new EndOfStreamException("tabtoy: unexpected end of table data");
                }

                _position += n;
                offset += n;
                count -= n;
            }
        }

        private int ReadAtMost(byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = _stream.Read(buffer, total, count - total);
                if (n <= 0)
                {
                    break;
                }

                total += n;
            }

            _position += total;
            return total;
        }

        private static byte[] LittleEndian(byte[] buffer, int count)
        {
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer, 0, count);
            }

            return buffer;
        }
    }
}
