using VelmeTro.HardwareModel.ImageSource.InteropServices;
using VelmeTro.InterfaceAccess;
using VelmeTro.Logging;
using VelmeTro.Imaging;
using VelmeTro.Numerics;
using VelmeTro.DataStorage;
using VelmeTro.HardwareModel.ImageSource;

namespace VelmeTro.HardwareModel.Extensions
{
	/// <summary>
	/// Wrapper extension for the image source interfaces.
	/// </summary> 
	public partial class ImageSourceWrapper : IWrapperExtension
	{
		/// <summary>
		/// Lowest IId supported by this extension.
		/// </summary>
		public virtual int MinIId
		{
			// The lower bound is the first image source id, 8192.
			get { return (int)ImageSource.IID.IID_IMAGE_GRABBER; }
	    }
		/// <summary>
		/// Highest IId supported by this extension.
		/// </summary>
		public virtual int MaxIId
		{
			// The upper bound is 8206; adding an id above it means this bound has to be moved.
			get { return (int)ImageSource.IID.IID_IMAGE_FILE_SOURCE_MANAGER; }
	    }
		/// <summary>
		/// Used to browse only for interfaces supported by this extension.
		/// </summary>
	    /// <param name="iid">The interface ID to check for.</param>
		/// <returns>True if the IId falls into the supported IId range of this extension.</returns>
	    public virtual bool SupportsIId(int iid) 
		{
			// Inclusive range, so every id from 8192 to 8206 is accepted, including 8200 for the
			// acquire UI, which is declared last in IID.
			return (iid >= this.MinIId) && (iid <= this.MaxIId);
		}
		/// <summary>
		/// Unified name of this extension.
		/// </summary>
		public virtual string UnifiedName
		{
			get 
			{ 
				return "ImageSourceWrapper Hardware Model Extension"; 
			}
		}

		/// <summary>
		/// The default wrapper extension must not be instantiated directly.
		/// </summary>
		private ImageSourceWrapper()
		{
		}
	}
}
