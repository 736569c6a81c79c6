/*
 * Encodes values in the binary layout that Reader expects. Fixed-size primitives go through
 * BinaryWriter, strings and objects get a signed-byte marker (-1 null, 0 empty, 1 present), and
 * byte arrays, string arrays and object arrays get an Int32 count (-1 for null). Objects write
 * themselves through Serialize, which calls back into these overloads, so the order of writes in
 * Serialize defines the format. WriteToBytes turns one object into a byte buffer, optionally
 * gzip-compressed.
 */
using System;
using System.IO;
using System.Collections;
using DataModel;
using ICSharpCode.SharpZipLib.GZip;
namespace DataModel
{
    public class Writer
    {
        private BinaryWriter stream;
        /// <summary>
        /// Set only by the path constructors, so Close disposes only a file this writer opened.
        /// </summary>
        private bool internalStream;

        public Writer(Stream output)
        {
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }

            this.stream = new BinaryWriter(output);
            this.internalStream = false;
        }

        public Writer(string path, FileMode mode)
        {
            // Unlike the single-argument path constructor, this one does not create a missing
            // directory.
            this.stream = new BinaryWriter(new FileStream(path, mode));
            this.internalStream = true;
        }

        public Writer(string path)
        {
            FileInfo info = new FileInfo(path);
            if(!Directory.Exists(info.DirectoryName))
                Directory.CreateDirectory(info.DirectoryName);
            // FileMode.Create overwrites any existing file.
            this.stream = new BinaryWriter(new FileStream(path, FileMode.Create));
            this.internalStream = true;
        }

        public void Close()
        {
            // Flush runs for every writer. Caller-owned streams, such as the MemoryStream in
            // WriteToBytes, therefore hold all the bytes before anyone reads them.
            this.stream.Flush();
            if (this.internalStream)
            {
                this.stream.Close();
            }
        }

        public void Write(int data)
        {
            this.stream.Write(data);
        }

        public void Write(bool data)
        {
            this.stream.Write(data);
        }

        public void Write(long data)
        {
            this.stream.Write(data);
        }

        public void Write(double data)
        {
            this.stream.Write(data);
        }

        public void Write(string data)
        {
            if (data == null)
            {
                this.stream.Write((sbyte)-1);
                return;
            }

            if (data.Length == 0)
            {
                this.stream.Write((sbyte)0);
                return;
            }

            this.stream.Write((sbyte)1);
            // BinaryWriter prefixes the string with its encoded length, and Reader's ReadString
            // relies on that prefix.
            this.stream.Write(data);
        }

        public void Write(byte[] data)
        {
            if (data == null)
            {
                this.stream.Write(-1);
                return;
            }

            this.stream.Write(data.Length);
            // Byte arrays have no separate empty marker: an empty array writes a count of 0 and no
            // bytes.
            this.stream.Write(data);
        }

        public void Write(string[] data)
        {
            if (data == null)
            {
                this.stream.Write(-1);
                return;
            }

            this.stream.Write(data.Length);
            for (int i = 0, n = data.Length; i < n; i++)
            {
                this.Write(data[i]);
            }
        }

        public void Write(ISerializable data)
        {
            if (data == null)
            {
                this.stream.Write((sbyte)-1);
                return;
            }

            // The 1 marker tells Reader.Read to deserialize rather than return null.
            this.stream.Write((sbyte)1);
            data.Serialize(this);
        }

        public void Write(ISerializable[] data)
        {
            if (data == null)
            {
                this.stream.Write(-1);
                return;
            }

            this.stream.Write(data.Length);
            for (int i = 0, n = data.Length; i < n; i++)
            {
                // Each null element becomes a -1 marker, so the array keeps its length on reading.
                this.Write(data[i]);
            }
        }

        public void Write(ArrayList data)
        {
            if (data == null)
            {
                this.stream.Write(-1);
                return;
            }

            this.stream.Write(data.Count);
            for (int i = 0, n = data.Count; i < n; i++)
            {
                // Every element must implement ISerializable; any other element throws
                // InvalidCastException at this cast.
                this.Write((ISerializable)data[i]);
            }
        }

        public static byte[] WriteToBytes(ISerializable o)
        {
            if (o == null)
                return null;

            MemoryStream ss = new MemoryStream();
            Writer w = new Writer(ss);
            // No presence marker is written for the root object, so a null root is represented
            // only by the null return value.
            o.Serialize(w);
            w.Close();
			
            return ss.ToArray();
        }
		
        public static byte[] WriteToBytes (ISerializable o, bool gzip)
        {
            if (o == null)
                return null;
			
            if(gzip){
                try{
                    byte[] data = Writer.WriteToBytes(o);
                    MemoryStream ss = new MemoryStream();
                    Stream gzStream = new GZipOutputStream (ss);
                    gzStream.Write(data,0,data.Length);
                    // Closing the gzip stream writes the compressed trailer, so it must happen
                    // before ToArray.
                    gzStream.Close();
                    return ss.ToArray();
                }catch{
                    // Any failure during compression returns null instead of throwing.
                    return null;
                }
		
            }else{
                return Writer.WriteToBytes(o);
            }
        }
    }
}
