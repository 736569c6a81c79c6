// Stand-in for SharpZipLib (a compression library): two game files name its Zip namespace in a
// using and use nothing from it.

namespace ICSharpCode.SharpZipLib.Zip
{
	// A namespace is seen from another assembly only through a type in it, so it holds this one.
	internal static class ZipNamespace
	{
	}
}
