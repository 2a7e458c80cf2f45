// Stand-in for the native half of part 010's C++/CLI module (010_Imaging/src/Module1.cs, which stays out of the
// build): the C runtime strlen, and the stream-kind checks that the native code makes on the ahm stream behind
// a managed image stream.
internal partial class Module1
{
	internal static unsafe uint strlen(sbyte* sz)
	{
		uint n = 0;
		while (sz[n] != 0)
			n++;
		return n;
	}
}
