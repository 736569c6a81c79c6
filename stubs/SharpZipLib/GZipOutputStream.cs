// Stand-in for SharpZipLib (a compression library): only the members the game calls.
using System.IO;
using System.IO.Compression;

namespace ICSharpCode.SharpZipLib.GZip
{
	/// <summary>
	/// Writes what it is given gzip-compressed to the stream under it. Closing it writes the gzip
	/// trailer and closes that stream.
	/// </summary>
	public class GZipOutputStream : GZipStream
	{
		public GZipOutputStream(Stream baseOutputStream)
			: base(baseOutputStream, CompressionMode.Compress)
		{
		}
	}
}
