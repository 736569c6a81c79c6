/*
 * Decodes the binary format that Writer produces. Primitives pass straight through BinaryReader.
 * Strings, byte arrays, string arrays, objects and object arrays each start with a marker, and -1
 * means null. Objects are rebuilt by calling Deserialize on an instance the caller supplies, and
 * that method reads its fields back through this reader in the order Serialize wrote them.
 * ReadFromBytes decodes a whole byte buffer, gzip-compressed or not.
 */
using System;
using System.IO;
using System.Collections;
using DataModel;
using ICSharpCode.SharpZipLib.GZip;
namespace DataModel
{
    public class Reader
    {
        private BinaryReader stream;
        /// <summary>
        /// True only when the reader opened the file itself, so Close disposes only a stream this
        /// class owns.
        /// </summary>
        private bool internalStream;

        public Reader(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            this.stream = new BinaryReader(input);
            this.internalStream = false;
        }

        public Reader(string path)
        {
            // FileShare.None keeps the file exclusive until Close.
            this.stream = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None));
            this.internalStream = true;
        }

        public void Close()
        {
            // A stream passed in by the caller stays open, and the caller must close it.
            if (this.internalStream)
            {
                this.stream.Close();
            }
        }
		
        public int ReadInt()
        {
            return stream.ReadInt32();
        }

        public bool ReadBool()
        {
            return stream.ReadBoolean();
        }

        public long ReadLong()
        {
            return stream.ReadInt64();
        }

        public double ReadDouble()
        {
            return stream.ReadDouble();
        }

        public string ReadString()
        {
            // The signed byte marker is -1 for null and 0 for the empty string. A positive marker
            // is followed by a BinaryReader length-prefixed string, matching Writer.Write(string).
            int b = stream.ReadSByte();
            if (b == -1)
            {
                return null;
            }

            // Any other negative marker means the data is not in this format.
            if (b < 0 || b > 1048576)
            {
                throw new SerializationException();
            }

            if (b == 0)
            {
                return string.Empty;
            }

            return stream.ReadString();
        }

        public byte[] ReadBytes()
        {
            // Unlike strings, byte arrays use a four-byte Int32 length, where -1 stands for null.
            int length = stream.ReadInt32();
            if (length == -1)
            {
                return null;
            }

            // A negative length other than -1, or a length above 1048576, throws. For example, a
            // length of 2000000 fails before any bytes are read.
            if (length < 0 || length > 1048576)
            {
                throw new SerializationException();
            }

            return stream.ReadBytes(length);
        }

        public string[] ReadStrings()
        {
            int size = stream.ReadInt32();
            if (size == -1)
            {
                return null;
            }

            if (size < 0 || size > 1048576)
            {
                throw new SerializationException();
            }

            string[] result = new string[size];
            for (int i = 0; i < size; i++)
            {
                // Each element carries its own marker, so null and empty entries survive the round
                // trip.
                result[i] = this.ReadString();
            }

            return result;
        }

        public ISerializable Read(ISerializable instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            // This is the presence marker from Writer.Write(ISerializable). A -1 returns null and
            // leaves the supplied instance untouched.
            int b = stream.ReadSByte();
            if (b == -1)
            {
                return null;
            }

            if (b < 0 || b > 1048576)
            {
                throw new SerializationException();
            }

            // The instance fills itself by reading its own fields back through this reader.
            instance.Deserialize(this);
            return instance;
        }

        public ISerializable[] ReadArray(ISerializable elementInstance)
        {
            int size = stream.ReadInt32();
            if (size == -1)
            {
                return null;
            }

            if (size < 0 || size > 1048576)
            {
                throw new SerializationException();
            }

            // The array is created with the prototype's runtime type, so callers can cast the
            // result to a concrete array type such as Opt_Straight[].
            ISerializable[] result = (ISerializable[])Array.CreateInstance(elementInstance.GetType(), size);
            for (int i = 0; i < size; i++)
            {
                // New gives every slot a fresh object, and Read then returns null for elements
                // that were written as null.
                result[i] = elementInstance.New();
                result[i] = this.Read(result[i]);
            }

            return result;
        }

        public ArrayList ReadArrayList(ISerializable elementInstance)
        {
            int size = stream.ReadInt32();
            if (size == -1)
            {
                // A null list comes back here as an empty ArrayList, whereas ReadArray returns
                // null for the same marker.
                return new ArrayList();
            }

            if (size < 0 || size > 1048576)
            {
                throw new SerializationException();
            }

            ArrayList result = new ArrayList(size);
            for (int i = 0; i < size; i++)
            {
                ISerializable o = elementInstance.New();
                result.Add(this.Read(o));
            }

            return result;
        }

        public static ISerializable ReadFromBytes(ISerializable o, byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }

            MemoryStream ss = new MemoryStream (bytes);
            Reader r;
            // The position is rewound afterwards, so decoding starts at the first byte on either
            // branch.
            bool gzip = GZipInputStream.isGzip (ss);
            ss.Position = 0;
            GZipInputStream gs = null;
            if (gzip) {
                gs = new GZipInputStream (ss);
                r = new Reader (gs);
            } else {
                r = new Reader (ss); 
            }
			
            // No presence marker is read here, matching Writer.WriteToBytes, which calls Serialize
            // directly.
            o.Deserialize(r);
            r.Close();
            ss.Close();
            if(gs!=null){
                gs.Close();
            }
            return o;
        }
    }

    public class SerializationException : Exception
    {
        public SerializationException(){}
    }
}
