using System;
using System.Globalization;
using System.Xml;
using System.IO;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Static methods to read and write image calibration from and to image information files.
	/// </summary>
	public static class CalibrationIO
	{
		private const string NodeName = "ImageCalibration";
		private const string ValueName = "OnePixel";
		private const string UnitName = "unit";
		private const string MagnificationName = "Magnification";

		public static Calibration LoadCalibration( String imageFilename )
		{
			Calibration storedCalibration;
			// Any failure to read falls back to the uncalibrated Empty value.
			return TryLoadCalibration( imageFilename, out storedCalibration ) ? storedCalibration : Calibration.Empty;
		}

		public static bool IsImageCalibrated( String imageFilename )
		{
			Calibration storedCalibration;
			// An image counts as calibrated only when an info file exists and holds a readable
			// calibration element.
			return TryLoadCalibration( imageFilename, out storedCalibration );
		}

		/// <summary>
		/// Reads the calibration from image information file. If this file exists, this function returns true, and 
		/// the calibration is passed back in the parameter. Otherwise it returns false.
		/// </summary>
		/// <param name="imageFileName">Full path and name of the image file.</param>
		/// <param name="storedCalibration">Placeholder for storing the calibration read back from the info file.</param>
		/// <returns><code>true</code> if the calibration was successfully retrieved.</returns>
		public static bool TryLoadCalibration( string imageFileName, out Calibration storedCalibration )
		{
			string storedMagnification;
			return TryLoadCalibration( imageFileName, out storedCalibration, out storedMagnification );
		}

		/// <summary>
		/// Reads the calibration from image information file. If this file exists, this function returns true, and 
		/// the calibration and magnification are passed back in the parameters. Otherwise it returns false.
		/// </summary>
		/// <param name="imageFileName">Full path and name of the image file.</param>
		/// <param name="storedCalibration">Placeholder for storing the calibration read back from the info file.</param>
		/// <param name="storedMagnification">Magnification read back from the info file.</param>
		/// <returns><code>true</code> if the calibration was successfully retrieved.</returns>
		public static bool TryLoadCalibration( String imageFileName, out Calibration storedCalibration, out string storedMagnification )
		{
			// The out values are set before anything can fail, so callers always get defined
			// values.
			storedCalibration = Calibration.Empty;
			storedMagnification = String.Empty;

			try
			{
				string imageInfoFilename;
				if ( ImageInfoFile.GetExisting( imageFileName, out imageInfoFilename ) )
				{
					using ( var tr = new XmlTextReader( imageInfoFilename ) )
					{
						// Clearing the resolver stops the reader from fetching external resources
						// named in the info file.
						tr.XmlResolver = null;

						// Read all XML nodes, but stop when the first calibration entry is found.
						while ( tr.Read() )
						{
							// Only the first ImageCalibration element that has attributes is used;
							// elements without attributes are skipped.
							if ( tr.NodeType == XmlNodeType.Element && tr.LocalName == NodeName && tr.HasAttributes )
							{
								// XmlConvert uses the invariant format; a missing or malformed
								// OnePixel attribute throws and the method returns false.
								storedCalibration.CalibrationValue = XmlConvert.ToDouble( tr.GetAttribute( ValueName ) );
								storedCalibration.Units = tr.GetAttribute( UnitName );
								// Magnification is null when the attribute is absent.
								storedMagnification = tr.GetAttribute( MagnificationName );
								return true;
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// Every exception is logged and turned into a false result, so callers never see
				// read errors.
				CalibrationDiagnostics.Log.TraceError( ex, "An error occurred while loading calibration information for image [{0}].", imageFileName );
			}

			return false;
		}

		public static void SaveCalibration( string imageFilename, Calibration calib )
		{
			// Passing -1 stores an empty magnification, because values of zero or below are
			// written as an empty string.
			SaveCalibration( imageFilename, calib, -1.0 );
		}

		private static void SaveCalibrationHelper( string imageFilename, Calibration calib, double magnification, string magnificationName )
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			var imageInfoFilename = ImageInfoFile.Create( imageFilename );

			// Test if this file exists.
			if ( !File.Exists( imageInfoFilename ) )
			{
				// If no info file exists, nothing is written and CalibrationSaved is not raised.
				return;
			}

			doc.Load( imageInfoFilename );

			// Example: magnification 200 with no name gives "200"; 200 with the name "x200" gives
			// "x200"; 0 gives an empty string.
			var magnificationString = magnification <= 0 ? String.Empty : String.IsNullOrEmpty( magnificationName ) ? magnification.ToString( CultureInfo.InvariantCulture ) : magnificationName;

			XmlNodeList l = doc.GetElementsByTagName( NodeName );
			if ( l.Count > 0 )
			{
				// Every ImageCalibration element is overwritten, not only the first one the loader
				// reads.
				for ( int i = 0; i < l.Count; i++ )
				{
					XmlNode xn = l.Item( i );
					if ( xn != null )
					{
						XmlAttributeCollection xac = xn.Attributes;
						if ( xac != null )
						{
							((XmlElement)xn).SetAttribute( ValueName, XmlConvert.ToString( calib.CalibrationValue ) );
							((XmlElement)xn).SetAttribute( UnitName, calib.Units );
							XmlNode magnificationNode = xac.GetNamedItem(MagnificationName);
							// An existing element gets a magnification only if it already has that
							// attribute.
							if(magnificationNode != null)
								magnificationNode.Value = magnificationString;
						}
					}
				}
			}
			else
			{
				var newElement = doc.CreateElement( NodeName );

				var newValue = doc.CreateAttribute( ValueName );
				newValue.Value = XmlConvert.ToString( calib.CalibrationValue );
				XmlAttribute newUnit = doc.CreateAttribute( UnitName );
				newUnit.Value = calib.Units;
				XmlAttribute newMagnification = doc.CreateAttribute( MagnificationName );
				newMagnification.Value = magnificationString;
				newElement.SetAttributeNode( newValue );
				newElement.SetAttributeNode( newUnit );
				newElement.SetAttributeNode( newMagnification );

				// A document without a root element gets no new element, but it is still saved and
				// the event is still raised.
				if ( doc.DocumentElement != null )
					doc.DocumentElement.AppendChild( newElement );
			}

			doc.Save( imageInfoFilename );
			// The event is raised only after the file has been saved, so handlers can read the new
			// values.
			OnCalibrationSaved( imageFilename );
		}


		public static void SaveCalibration( string imageFilename, Calibration calib, double magnification, string magnificationName )
		{
			SaveCalibrationHelper( imageFilename, calib, magnification, magnificationName );
		}

		public static void SaveCalibration( string imageFilename, Calibration calib, double magnification )
		{
			SaveCalibrationHelper( imageFilename, calib, magnification, String.Empty );
		}

		public static event EventHandler<CalibrationSavedEventArgs> CalibrationSaved;

		private static void OnCalibrationSaved( string imageFilename )
		{
			// The sender is null because the class is static.
			if ( CalibrationSaved != null )
				CalibrationSaved( null, new CalibrationSavedEventArgs( imageFilename ) );
		}
	}
}
