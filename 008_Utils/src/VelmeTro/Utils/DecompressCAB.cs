/*
 * Extracts cabinet archives for managed callers. Each method converts its strings to ANSI buffers
 * and checks with IsFileCabinet that the file is a cabinet. It then creates a list handle, runs
 * ExtractCabinet and frees the list. It reports true only when more than zero files were
 * extracted.
 */
using VelmeTro.Utils;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace VelmeTro.Utils;

public class DecompressCAB
{
	public unsafe DecompressCAB() { }

	[return: MarshalAs(UnmanagedType.U1)] public unsafe bool DecompressAllFiles(string sCabName, string sPath)
	{
		void *fDiamondInfo;
		int nExtractedFiles = 0;
		int nResult;
		if (Module.IsFileCabinet(Module.String2LPSTR(sCabName)) != 0)
		{
			fDiamondInfo = Module.CreateStringList();
			fDiamondInfo = Module.CreateStringList();
			nExtractedFiles = Module.ExtractCabinet(Module.String2LPSTR(sCabName), Module.String2LPSTR(sPath), fDiamondInfo, null);
			Module.FreeStringList(fDiamondInfo);
			if (nExtractedFiles > 0)
			{
				nResult = 1;
			}
			else
			{
				nResult = 0;
			}
		}
		else
		{
			nResult = 0;
		}
		return nResult != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)] public unsafe bool DecompressSingleFile(string sCabName, string sPath, string sSingleFile)
	{
		void* fDiamondInfo;
		int nExtractedFiles = 0;
		bool ret;
		if (Module.IsFileCabinet(Module.String2LPSTR(sCabName)) != 0)
		{
			fDiamondInfo = Module.CreateStringList();
			fDiamondInfo = Module.CreateStringList();
			// Passing a file name as the last argument limits extraction to that one file, where
			// DecompressAllFiles passes null.
			nExtractedFiles = Module.ExtractCabinet(Module.String2LPSTR(sCabName), Module.String2LPSTR(sPath), fDiamondInfo, Module.String2LPSTR(sSingleFile));
			Module.FreeStringList(fDiamondInfo);
			if (nExtractedFiles > 0)
			{
				ret = true;
			}
			else
			{
				ret = false;
			}
		}
		else
		{
			ret = false;
		}
		return ret;
	}
}
