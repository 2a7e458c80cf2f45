/*
 * Converts a wavelength in the 380-780 range to an approximate RGB colour. WavelengthToColour
 * calls WavelengthToRGB, which picks piecewise-linear channel values by band and scales them with
 * an intensity factor that fades near both ends of the range. Each channel then passes through
 * Adjust for gamma and 0-255 scaling. InitDataMember, run by the constructor, must set
 * intensityMax and gamma before any conversion.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	public class WavelengthToRGBConverter
	{
		private Double gamma;
		/// <summary>
		/// Scratch value overwritten by every WavelengthToRGB call; it holds the last computed
		/// intensity factor.
		/// </summary>
		private Double factor;
		private	int intensityMax;
		protected System.Resources.ResourceManager theResouceManager;
		protected TraceSwitch theTraceSwitcher;
		public WavelengthToRGBConverter()
		{
			theTraceSwitcher = new TraceSwitch("WavelengthToRGBConverter","The Alrinor 'WavelengthToRGBConverter' Tracer");
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "WavelengthToRGBConverter.WavelengthToRGBConverter()" );
			IxleNor.Trace(theTraceSwitcher.TraceVerbose,"$Header: /RALVONO/Libraries/WavelengthToRGBConverter/WavelengthToRGBConverter.cs 1     22/11/04 16:05 devuser $");
			InitDataMember();
			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "WavelengthToRGBConverter.WavelengthToRGBConverter()" );
		}

		public System.Drawing.Color WavelengthToColour(int wavelength)
		{
			System.Drawing.Color result = Color.Empty;
			int r = 0;
			int g = 0;
			int b = 0;
			// Wavelengths outside 380-780 yield (0,0,0), so the result is opaque black rather than
			// Color.Empty.
			WavelengthToRGB(wavelength, ref r, ref g, ref b);
			result = Color.FromArgb(r, g, b);
			return result;
		}
		
		/// <summary>
		/// Chooses the band values for each channel, then the intensity factor, then applies
		/// Adjust. Example for 400: r1 = (440-400)/60 ≈ 0.667, g1 = 0, b1 = 1; factor = 0.3 +
		/// 0.7·20/40 = 0.65, giving roughly (131, 0, 181).
		/// </summary>
		private void WavelengthToRGB (int wavelength, ref int r, ref int g, ref int b)
		{
			Double r1 = 0.0;
			Double g1 = 0.0;
			Double b1 = 0.0;
			Double wavelengthDouble = Convert.ToDouble(wavelength);
			if (380 <= wavelength && wavelength <= 439 )
			{
				r1 = - (wavelengthDouble - 440.0) / (440.0 - 380.0);
				g1 = 0.0;
				b1 = 1.0;
			}
			else if (440 <= wavelength && wavelength <= 489 )
			{
				r1 = 0.0;
				g1 = (wavelengthDouble - 440.0) / (490.0 - 440.0);
				b1 = 1.0;
			}
			else if (490 <= wavelength && wavelength <= 509 )
			{
				r1 = 0.0;
				g1 = 1.0;
				b1 = - (wavelengthDouble - 510.0) / (510.0 - 490.0);
			}
			else if (510 <= wavelength && wavelength <= 579 )
			{
				r1 = (wavelengthDouble - 510.0) / (580.0 - 510.0);
				g1 = 1.0;
				b1 = 0.0;
			}
			else if ( 580 <= wavelength && wavelength <= 644)
			{
				r1 = 1.0;
				g1 = - (wavelengthDouble - 645.0) / (645.0 - 580.0);
				b1 = 0.0;
			}
			else if (645 <= wavelength && wavelength <= 780)
			{
				r1 = 1.0;
				g1 = 0.0;
				b1 = 0.0;
			}
			else
			{
				r1 = 0.0;
				g1 = 0.0;
				b1 = 0.0;
			}
			
			// At exactly 700 the middle branch matches first, and the lower fade would also give
			// 1.0 there, so factor falls linearly toward 0.3 only above 700.
			if ( 380 <= wavelength && wavelength <= 419 )
			{
				factor = 0.3 + 0.7*(wavelengthDouble - 380.0) / (420.0 - 380.0);
			}
			else if (420 <= wavelength && wavelength <= 700)
			{
				factor = 1.0;
			}
			else if (700 <= wavelength && wavelength <= 780)
			{
				factor = 0.3 + 0.7*(780.0 - wavelengthDouble) / (780.0 - 700.0);
			}
			else
			{
				factor = 0.0;
			}
			
			r = Adjust(r1, factor);
			g = Adjust(g1, factor);
			b = Adjust(b1, factor);
		}
		
		private int Adjust (double colour, double factor)
		{
			int result = 0;
			// A zero channel short-circuits to 0; otherwise channel times factor is raised to
			// gamma and scaled by intensityMax, e.g. 0.65^0.8 ≈ 0.708, times 255 rounds to 181.
			if (0.0 == colour)
			{
				result = 0;
			}
			else
			{
				result = (int)Math.Round (intensityMax * Math.Pow(colour * factor, gamma) );
			}
			return result;
		}
	
		#region InitDataMember
		protected void InitDataMember()
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "WavelengthToRGBConverter.InitDataMember()" );

			theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.WavelengthToRGBConverterStrings", Assembly.GetExecutingAssembly());

			try 
			{
				intensityMax = 255;
				gamma = 0.80;
			}
			catch(Exception ex) 
			{
				IxleNor.Trace( true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace );
				throw ex;
			}
			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "WavelengthToRGBConverter.InitDataMember()" );
		}
		#endregion InitDataMember
	}
}
