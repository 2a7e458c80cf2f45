namespace VelmeTro.Framework.Movie
{
	/// <summary>
	/// The movie plug-in that LAS EZ creates by name and activates with its other views. LAS EZ
	/// records no movies, so no movie is ever active: IsMovieActive stays false and the capture
	/// paths that ask for it take still images.
	/// </summary>
	public class MovieViewPlugIn : BaseView
	{
		public MovieViewPlugIn()
		{
			csName = typeof(MovieViewPlugIn).Name;
		}

		/// <summary>
		/// True while a movie, rather than a still image, is being captured.
		/// </summary>
		public bool IsMovieActive { get; private set; }
	}
}
