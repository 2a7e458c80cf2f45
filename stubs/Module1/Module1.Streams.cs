// Stand-in for the native half of part 010's Module1.cs: which native ahm stream a managed image stream wraps
// (the native module asks the stream's inner ahm object; here the managed stream classes of part 018 tell it).
internal partial class Module1
{
	internal static bool HasDirectShowStream(VelmeTro.Imaging.IImageStream pgcStream)
	{
		return pgcStream is VelmeTro.HardwareModel.ImageSource.DirectShowImageStream;
	}

	internal static bool HasBasicStream(VelmeTro.Imaging.IImageStream pgcStream)
	{
		return pgcStream is VelmeTro.HardwareModel.ImageSource.BasicImageStream;
	}
}
