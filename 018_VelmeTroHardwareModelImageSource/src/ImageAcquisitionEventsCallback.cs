/*
 * Defines acquisition event ids and the delegate types used for acquisition-event and
 * image-readout callbacks.
 */
namespace VelmeTro.HardwareModel.ImageSource
{
	public enum ImageAcquisitionEventId
	{
		/// <summary>
		/// Start shares the value 1 with the first event, and max is one past the last event (3).
		/// </summary>
		__IAEV_ID_START = 1,
		IAEV_EXPOSURE_STARTED = 1,
		IAEV_EXPOSURE_COMPLETE = 2,
		IAEV_DATA_TRANSFERRED = 3,
		__IAEV_ID_MAX = 4		
	};

	public delegate void ImageAcquisitionEventsCallback(ImageAcquisitionEventId eventId);
	public delegate void ImageReadoutCallback(IImageReader imageReader);
}
