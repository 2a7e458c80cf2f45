// Stand-in for the native cabinet code of part 008's C++/CLI module (Module.cs), which DecompressCAB calls:
// IsFileCabinet reads the cabinet signature, ExtractCabinet extracts with Debian's cabextract (Windows paths made
// Unix ones). The native string list that received the names of the extracted files is read by no caller, so no list
// is made (FreeStringList takes null) and Module.cs's std::string/vector helpers, declared native below as the
// module's other MSVC runtime functions are, are never reached.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

internal unsafe partial class Module
{
	// handle of the loaded cabinet library; none is loaded here
	private static HINSTANCE__* at;

	// std::string::npos
	private static readonly uint bf = uint.MaxValue;

	public static int IsFileCabinet(sbyte* cabName)
	{
		string path = Marshal.PtrToStringAnsi((IntPtr)cabName);
		if (!File.Exists(path))
			return 0;
		byte[] signature = new byte[4];
		using (FileStream file = File.OpenRead(path))
			file.Read(signature, 0, 4);
		return Encoding.ASCII.GetString(signature) == "MSCF" ? 1 : 0;
	}

	public static void* CreateStringList()
	{
		return null;
	}

	// Returns the number of files extracted: every file, or the one named singleFile (case ignored).
	public static int ExtractCabinet(sbyte* cabName, sbyte* destDir, void* hlist, sbyte* singleFile)
	{
		string args = "-d \"" + UnixPath(destDir) + "\" ";
		if (singleFile != null)
			args += "-F \"" + Marshal.PtrToStringAnsi((IntPtr)singleFile) + "\" ";
		ProcessStartInfo info = new ProcessStartInfo("cabextract", args + "\"" + UnixPath(cabName) + "\"");
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		int count = 0;
		using (Process process = Process.Start(info))
		{
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null)
				if (line.StartsWith("  extracting "))
					count++;
			process.WaitForExit();
		}
		return count;
	}

	private static string UnixPath(sbyte* path)
	{
		return Marshal.PtrToStringAnsi((IntPtr)path).Replace('\\', '/');
	}

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void dc(std.k* str, uint newSize);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern std.k* cl(std.k* str, sbyte* ptr, uint count);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void di(std.s* vector);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void dy(std.k* ptr, uint count, std.k* val, std.z* allocator);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void dr(std.k* str, uint newSize, uint oldSize);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void dz(std.k* first, std.k* last, std.z* allocator);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern std.k* ei(std.k* first, std.k* last, std.k* dest, std.z* allocator);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity] public static extern void en(std.k* ptr, std.k* val);
}
