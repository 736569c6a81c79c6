// Stand-in for SharpZipLib (a compression library): only the members the game calls.
using System.IO;
using System.IO.Compression;

namespace ICSharpCode.SharpZipLib.GZip
{
	/// <summary>
	/// Reads the gzip data of the stream under it, uncompressed. Closing it closes that stream.
	/// </summary>
	public class GZipInputStream : GZipStream
	{
		public GZipInputStream(Stream baseInputStream)
			: base(baseInputStream, CompressionMode.Decompress)
		{
		}

		/// <summary>
		/// True when the stream, from where it stands, starts with the gzip magic bytes 0x1f 0x8b.
		/// The two bytes are read; a seekable stream is put back where it was.
		/// </summary>
		public static bool isGzip(Stream stream)
		{
			long start = stream.CanSeek ? stream.Position : 0;
			int b0 = stream.ReadByte();
			int b1 = b0 < 0 ? -1 : stream.ReadByte();
			if (stream.CanSeek)
			{
				stream.Position = start;
			}
			return b0 == 0x1f && b1 == 0x8b;
		}
	}
}
