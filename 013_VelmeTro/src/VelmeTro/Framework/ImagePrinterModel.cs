#region Using directives

using System;
using System.Drawing.Printing;
using VelmeTro.GUI;

#endregion

namespace VelmeTro.Framework
{
	#region the PrintSettings classes

	/// <summary>
	/// Keeps the subset of PrinterSettings that is persisted per user: printer name, collation,
	/// duplex and page range.
	/// </summary>
	internal class LasPrinterSettings
	{
		private string	PrinterName;

		private bool Collated;
		private Duplex Duplex;
		private int FromPage, ToPage;
		

		internal LasPrinterSettings(PrinterSettings settings)
		{
			PrinterName = settings.PrinterName;
			Collated = settings.Collate;
			Duplex = settings.Duplex;
			FromPage = settings.FromPage;
			ToPage = settings.ToPage;
		}

		/// <summary>
		/// Copies the kept values onto the given settings object; the ref is not needed to mutate
		/// it but lets the caller pass its field directly.
		/// </summary>
		internal void ApplySettings(ref PrinterSettings settings)
		{
			settings.PrinterName = PrinterName;
			settings.Collate = Collated;
			settings.Duplex = Duplex;
			settings.FromPage = FromPage;
			settings.ToPage = ToPage;
		}
		
		/// <summary>
		/// The printer name falls back to the value taken from the settings passed to the
		/// constructor, while the other values fall back to fixed defaults, not to the current
		/// settings.
		/// </summary>
		internal void Load(IUserManager userManager)
		{
			PrinterName = (string) userManager.GetUserPreference("PrinterName", PrinterName);
			Collated = (bool) userManager.GetUserPreference("PrinterCollated", false);
			// Duplex is stored as an int, so the default is cast to int too and the stored value
			// cast back to the enum.
			Duplex = (Duplex) userManager.GetUserPreference("PrinterDuplex", (int) Duplex.Simplex);
			FromPage = (int) userManager.GetUserPreference("PrinterFromPage", 0);
			ToPage = (int) userManager.GetUserPreference("PrinterToPage", 0);
		}
	
		/// <summary>
		/// Key names must match those read in Load, or the value will not be found next time.
		/// </summary>
		internal void Store(IUserManager userManager)
		{
			userManager.SaveUserPreference("PrinterName", PrinterName);
			userManager.SaveUserPreference("PrinterCollated", Collated);
			userManager.SaveUserPreference("PrinterDuplex", (int) Duplex);
			userManager.SaveUserPreference("PrinterFromPage", FromPage);
			userManager.SaveUserPreference("PrinterToPage", ToPage);
		}
	}


	internal class LasPageSettings
	{
		internal LasPageSettings()
		{
		}

		/// <summary>
		/// Margins and paper size are rebuilt from stored parts, each part falling back to the
		/// current value when nothing is stored.
		/// </summary>
		internal void Load(IUserManager userManager, ref PageSettings settings)
		{
			settings.Landscape = (bool) userManager.GetUserPreference("PageLandscape", settings.Landscape);
			int top = (int) userManager.GetUserPreference("PageMarginsTop", settings.Margins.Top);
			int left = (int) userManager.GetUserPreference("PageMarginsLeft", settings.Margins.Left);
			int bottom = (int) userManager.GetUserPreference("PageMarginsBottom", settings.Margins.Bottom);
			int right = (int) userManager.GetUserPreference("PageMarginsRight", settings.Margins.Right);
			// Margins takes left, right, top, bottom in that order, unlike the order the values
			// are read in.
			settings.Margins = new Margins(left, right, top, bottom);

			string sizeName = (string) userManager.GetUserPreference("PageSizeName", settings.PaperSize.PaperName);
			int height = (int) userManager.GetUserPreference("PageSizeHeight", settings.PaperSize.Height);
			int width = (int) userManager.GetUserPreference("PageSizeWidth", settings.PaperSize.Width);
			PaperSize paperSize = new PaperSize(sizeName, width, height);
			// RawKind is set after construction because the name, width and height constructor
			// does not take it.
			paperSize.RawKind = (int) userManager.GetUserPreference("PageSizeRawKind", settings.PaperSize.RawKind);
			settings.PaperSize = paperSize;
		}

		internal void Store(IUserManager userManager, PageSettings settings)
		{
			userManager.SaveUserPreference("PageMarginsTop", settings.Margins.Top);
			userManager.SaveUserPreference("PageMarginsLeft", settings.Margins.Left);
			userManager.SaveUserPreference("PageMarginsBottom", settings.Margins.Bottom);
			userManager.SaveUserPreference("PageMarginsRight", settings.Margins.Right);
			userManager.SaveUserPreference("PageLandscape", settings.Landscape);
			// The paper source is saved but Load never reads it back.
			userManager.SaveUserPreference("PagePaperSource", settings.PaperSource.RawKind);
			userManager.SaveUserPreference("PageSizeName", settings.PaperSize.PaperName);
			userManager.SaveUserPreference("PageSizeHeight", settings.PaperSize.Height);
			userManager.SaveUserPreference("PageSizeWidth", settings.PaperSize.Width);
			userManager.SaveUserPreference("PageSizeRawKind", settings.PaperSize.RawKind);
		}
	}


	#endregion
	
	/// <summary>
	/// Holds the printer and page settings used for printing images and stores them per user.
	/// </summary>
	public class ImagePrinterModel : IImagePrinterModel, System.IDisposable
	{
		/// <summary>
		/// our constructor, here we set all defaults
		/// </summary>
		public ImagePrinterModel(IUserManager userManager)
		{
			_userManager = userManager;

			// instanciate our printersettings
			_printerSettings = new PrinterSettings();
			// Page settings are tied to the printer settings object, so both refer to the same
			// printer.
			_pageSettings = new PageSettings(_printerSettings);

			_document = new PrintDocument();
			// The document shares this printer settings object, so later changes to it, including
			// those from LoadSettings, reach the document.
			_document.PrinterSettings=_printerSettings;
		}

		#region member methods

		/// <summary>
		/// this method will store the printersettings per User
		/// </summary>
		public void StoreSettings()
		{
			// Header and footer flags are stored under their own keys, next to the printer and
			// page keys.
			_userManager.SaveUserPreference("PrinterModelPrintFooter", _printFooter);
			_userManager.SaveUserPreference("PrinterModelPrintHeader", _printHeader);

			LasPrinterSettings printerSettings = new LasPrinterSettings(_printerSettings);

			printerSettings.Store(_userManager);
			
			LasPageSettings storeable = new LasPageSettings();
			storeable.Store(_userManager, _pageSettings);
		}

		/// <summary>
		/// this method will load the printersettings per User
		/// </summary>
		public void LoadSettings()
		{
			// Starting from the current settings gives Load its fallback printer name.
			LasPrinterSettings printerSettings = new LasPrinterSettings(_printerSettings);
			printerSettings.Load(_userManager);
			printerSettings.ApplySettings(ref _printerSettings);

			// the header/footer printing stuff
			_printFooter = (bool) _userManager.GetUserPreference("PrinterModelPrintFooter", true);
			// Both header and footer printing default to on when the user has no stored value.
			_printHeader = (bool) _userManager.GetUserPreference("PrinterModelPrintHeader", true);
			
			LasPageSettings settings = new LasPageSettings();
			// Page settings are loaded after the printer settings so the fallbacks come from the
			// selected printer.
			settings.Load(_userManager, ref _pageSettings);

			// finally, apply the pagesettings
			_document.DefaultPageSettings = _pageSettings;
		}

		#endregion

		#region member variables

		#region interface properties

		/// <summary>
		/// this will store/get the printername
		/// </summary>
		public string PrinterName
		{
			// The name is set straight on the shared printer settings, which the document also
			// uses.
			get { return _printerSettings.PrinterName; }
			set { _printerSettings.PrinterName = value; }
		}

		/// <summary>
		/// this will store/get the printing document
		/// </summary>
		public PrintDocument Document
		{
			get { return _document; }
			// Replacing the document drops the link to the shared printer settings unless the
			// caller sets them again.
			set { _document = value; }
		}

		#endregion

		#region Disposable interface

		/// <summary>
		/// Only the document is released; it is set to null so a second Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_document != null)
			{
				_document.Dispose();
				_document = null;
			}
		}

		#endregion

		#region member properties


		/// <summary>
		/// this will return us the Header field checkbox checked value
		/// </summary>
		public bool PrintHeader 
		{
			get { return _printHeader;}
			set { _printHeader = value; }
		}

		/// <summary>
		/// if this true, the footer printing checkbox was checked
		/// </summary>
		public bool PrintFooter 
		{
			get { return _printFooter;}
			set { _printFooter = value; }
		}
		#endregion

		#region member vars

		/// <summary>
		/// this is our printerSettings object, which will contain information about the printer we are about to use for printing
		/// </summary>
		private PrinterSettings _printerSettings;
		
		/// <summary>
		/// this object will contain all the pagesettings we get for printing
		/// </summary>
		private PageSettings _pageSettings;

		/// <summary>
		/// our printing document
		/// </summary>
		private PrintDocument _document;

		/// <summary>
		/// our access to our userdata
		/// </summary>
		private IUserManager		_userManager;

		/// <summary>
		/// if false, then no header will be printed
		/// </summary>
		private bool				_printHeader;

		/// <summary>
		/// if false, then no footer will be printed
		/// </summary>
		private bool				_printFooter;

		#endregion

		#endregion
	}
}
