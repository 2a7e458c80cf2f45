using System.Drawing;
using VelmeTro.Imaging;
using ImageConverter = VelmeTro.HardwareModel.ImageSource.ImageConverter;

namespace VelmeTro.Framework.LiveImageViewer
{
	public partial class ImageStreamRenderer
	{
		/// <summary>
		/// Copies a live frame into the texture by way of a bitmap made from its pixel data.
		/// </summary>
		protected void CopyImageToTexture(IImage image)
		{
			if (!ImageHasChanged && !SettingsHaveChanged && FrontTexture != null)
			{
				return;
			}
			using (Bitmap bitmap = (Bitmap)ImageConverter.ToImage(image))
			{
				CopyImageToTexture(bitmap);
			}
		}
	}
}
