/*
 * Connects the print dialog's view to the print model and its PrintDocument. The constructor loads
 * the stored settings, shows them in the view and subscribes to the view's events. The handlers
 * then change the printer, the page setup, the header and footer texts and the header and footer
 * flags. Printing and previewing both go through the document, so OnPrintPage draws every page:
 * the header and footer lines with their fields filled in from ImageFilename, then the viewer's
 * current still image fitted into the space left between them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;
using Leadtools;
using VelmeTro.Framework.ViewPrinter;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The presenter of the image printing dialog: printer choice, page setup, preview, header and
    /// footer definitions, and the printing of the displayed image with its header and footer.
    /// </summary>
    internal class ImagePrinterPresenter : IDisposable
    {
        public ImagePrinterPresenter(IImagePrinterView view, IImagePrinterModel model, ref AxLEADRasterView leadViewer, IFrameworkServices framework)
        {
            _view = view;
            _model = model;
            _leadViewer = leadViewer;
            _framework = framework;
            _header = new HeaderModel(framework.UserManager);
            _footer = new FooterModel(framework.UserManager);

            // Settings must be loaded first, since the printer name and the header and footer
            // flags are read from the model right after.
            _model.LoadSettings();
            _view.SetPrinterName(_model.PrinterName);
            _view.HeaderDefinition = Definition(_header);
            _view.FooterDefinition = Definition(_footer);
            _view.EnableHeaderPrinting = _model.PrintHeader;
            _view.EnableFooterPrinting = _model.PrintFooter;

            _view.PrintingDocument += OnPrint;
            _view.PrintOptionsCancelled += OnCancel;
            _view.PrinterSelection += OnSelectPrinter;
            _view.PageSetupChanging += OnPageSetup;
            _view.PreviewPrinting += OnPreview;
            _view.EditHeader += OnEditHeader;
            _view.EditFooter += OnEditFooter;
            _view.HeaderEnabled += OnHeaderEnabled;
            _view.FooterEnabled += OnFooterEnabled;
            // Print and preview both render through this handler; Dispose detaches it.
            _model.Document.PrintPage += OnPrintPage;
        }

        /// <summary>The file of the image printed, for the fields of the header and footer.</summary>
        public string ImageFilename { get; set; }

        public void Dispose()
        {
            // Detached before the model is disposed, because the document belongs to the model.
            _model.Document.PrintPage -= OnPrintPage;
            _model.Dispose();
        }

        private void OnPrint(object sender, EventArgs e)
        {
            // Settings are stored before printing, so they are already kept if Print throws.
            _model.StoreSettings();
            _model.Document.Print();
            _view.CloseDialog();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            _view.CloseDialog();
        }

        private void OnSelectPrinter(object sender, EventArgs e)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                // The dialog works on the document's own printer settings; the name is copied to
                // the model and the view only when the user confirms.
                dialog.Document = _model.Document;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _model.PrinterName = dialog.PrinterSettings.PrinterName;
                    _view.SetPrinterName(_model.PrinterName);
                }
            }
        }

        private void OnPageSetup(object sender, EventArgs e)
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                // The dialog's result is ignored; any change it makes is made on the document's
                // settings directly.
                dialog.Document = _model.Document;
                dialog.ShowDialog();
            }
        }

        private void OnPreview(object sender, EventArgs e)
        {
            // The controller is saved here and put back after the preview closes.
            PrintController controller = _model.Document.PrintController;
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = _model.Document;
                dialog.ShowDialog();
            }
            // Mono's preview leaves its preview controller on the document, which Print would then print into.
            _model.Document.PrintController = controller;
        }

        private void OnEditHeader(object sender, EventArgs e)
        {
            Edit(_header);
            // Refreshed after the dialog closes so the view shows the edited texts.
            _view.HeaderDefinition = Definition(_header);
        }

        private void OnEditFooter(object sender, EventArgs e)
        {
            Edit(_footer);
            _view.FooterDefinition = Definition(_footer);
        }

        private void OnHeaderEnabled(object sender, PrintCheckboxChangedEventArgs e)
        {
            _model.PrintHeader = e.State;
        }

        private void OnFooterEnabled(object sender, PrintCheckboxChangedEventArgs e)
        {
            _model.PrintFooter = e.State;
        }

        private static void Edit(HeaderFooterModel model)
        {
            using (HeaderFooterView view = new HeaderFooterView())
            {
                new HeaderFooterPresenter(view, model);
                view.ShowDialog();
            }
            // Stored whatever the dialog's result was.
            model.StoreSettings();
        }

        private static string Definition(HeaderFooterModel model)
        {
            // For example, left "A", centre "" and right "B" give "A |  | B".
            return string.Join(" | ", new[] { model.LeftTextDefinition, model.CentreTextDefinition, model.RightTextDefinition });
        }

        /// <summary>
        /// Draws the header and footer lines and the displayed image, fitted between them.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // The area starts as the page margins; a header takes height from the top, and a
            // footer from the bottom.
            Rectangle area = e.MarginBounds;
            if (_model.PrintHeader)
            {
                int height = DrawLine(e.Graphics, _header, area, true);
                // For example, a header 20 high on margins at Y 100 and height 900 leaves Y 120
                // and height 880.
                area = new Rectangle(area.X, area.Y + height, area.Width, area.Height - height);
            }
            if (_model.PrintFooter)
            {
                int height = DrawLine(e.Graphics, _footer, area, false);
                area = new Rectangle(area.X, area.Y, area.Width, area.Height - height);
            }
            // The image comes from the viewer at print time, not from ImageFilename; with no image
            // only the header and footer are printed.
            using (RasterImage raster = _framework.GUIManager.ImageViewer.GetCurrentStillImage())
            {
                if (raster != null)
                {
                    using (Image image = raster.ConvertToGdiPlusImage())
                    {
                        // Fit with the aspect ratio kept and the image centred: in a 600 x 800
                        // area, a 1200 x 900 image gets scale min(0.5, 0.889) = 0.5, so it is
                        // drawn at 600 x 450 and moved down by (800 - 450) / 2 = 175.
                        double scale = Math.Min((double)area.Width / image.Width, (double)area.Height / image.Height);
                        int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
                        e.Graphics.DrawImage(image, area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
                    }
                }
            }
            // The output is always a single page.
            e.HasMorePages = false;
        }

        /// <summary>
        /// Draws the left, centre and right texts of a header or footer with their fields realised; gives the height used.
        /// </summary>
        private int DrawLine(Graphics g, HeaderFooterModel model, Rectangle area, bool top)
        {
            // The line is the font height rounded up plus 4, so a font height of 14.2 gives 19.
            int height = (int)Math.Ceiling(model.Font.GetHeight(g)) + 4;
            // A footer sits at the bottom of the area it is given, which a header has already
            // shortened.
            Rectangle line = new Rectangle(area.X, top ? area.Y : area.Bottom - height, area.Width, height);
            using (Brush brush = new SolidBrush(model.Color))
            {
                string[] texts = { model.LeftTextDefinition, model.CentreTextDefinition, model.RightTextDefinition };
                StringAlignment[] alignments = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
                for (int i = 0; i < texts.Length; i++)
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = alignments[i];
                        // From the origin moved to the text's place: Mono's printer graphics leaves out text drawn into a
                        // layout rectangle and puts text drawn from a point at that point taken in printer points.
                        GraphicsState state = g.Save();
                        // The origins are at 0, half and the full width of the line (0, 300 and
                        // 600 for a width of 600). With Near, Center and Far alignment, the three
                        // texts start at the left edge, centre on the middle and end at the right
                        // edge.
                        g.TranslateTransform(line.X + line.Width * i / 2f, line.Y);
                        g.DrawString(Realise(texts[i]), model.Font, brush, 0, 0, format);
                        g.Restore(state);
                    }
                }
            }
            return height;
        }

        private string Realise(string definition)
        {
            // A null definition prints as empty.
            string text = definition ?? string.Empty;
            foreach (Field field in HeaderFooterModel.PredefinedFields)
            {
                if (text.Contains(field.MarkUp))
                {
                    // Replace changes every occurrence of the markup with the field's value for
                    // the current ImageFilename.
                    text = text.Replace(field.MarkUp, field.RealiseMarkup(ImageFilename));
                }
            }
            return text;
        }

        private readonly IImagePrinterView _view;
        private readonly IImagePrinterModel _model;
        private readonly AxLEADRasterView _leadViewer;
        private readonly IFrameworkServices _framework;
        /// <summary>
        /// Built from the user manager; Edit changes them and DrawLine draws them.
        /// </summary>
        private readonly HeaderModel _header;
        private readonly FooterModel _footer;
    }
}
