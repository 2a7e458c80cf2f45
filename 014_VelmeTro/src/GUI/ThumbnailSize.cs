using VelmeTro.Collections;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Defines the possible sizes for each entry
	/// </summary>
	public enum ThumbnailSize
	{
		/// <summary>
		/// <para>Standard window size:</para>
		/// GalleryThumbnail: 130 * 95 pixels<br></br>
		/// TitleWindowControl: 234 * 26 pixels<br></br>
		/// HeaderControl: 132 * 43 pixels<br></br>
		/// TreeViewControl: 20 * 20 pixels<br></br>
		/// </summary>
		Large = 0,
		/// <summary>
		/// <para>Standard window size:</para>
		/// GalleryThumbnail: 100 * 70 pixels<br></br>
		/// TitleWindowControl: 200 * 22 pixels<br></br>
		/// HeaderControl: 90 * 30 pixels<br></br>
		/// TreeViewControl_  16 * 16 pixels<br></br>
		/// </summary>
		Normal = 1,
		/// <summary>
		/// <para>Standard window size:</para>
		/// GalleryThumbnail: 70 * 60 pixels<br></br>
		/// TitleWindowControl: 180 * 20 pixels<br></br>
		/// HeaderControl: 70 * 22 pixels<br></br>
		/// TreeViewControl: 12 * 12 pixels<br></br>
		/// </summary>
		Small = 2,
		/// <summary>
		/// <para>Standard window size:</para>
		/// GalleryThumbnail:  60 * 50 pixels<br></br>
		/// TitleWindowControl: 140 * 15 pixels<br></br>
		/// HeaderControl: 50 * 17 pixels<br></br>
		/// TreeViewControl: 10 * 10 pixels<br></br>
		/// </summary>
		Mini = 3,
		/// <summary>
		/// Own size; width will be calculated automatically
		/// </summary>
		Sizable = 4,
		/// <summary>
		/// Own size; you must set the absolute width and height in properties
		/// </summary>
		Custom = 5,
		Medium = Normal,
		SIZE_SMALL = Small,
		MiniList = Mini
	}
}
