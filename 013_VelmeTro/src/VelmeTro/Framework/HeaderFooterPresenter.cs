/*
 * Binds a header or footer view to its model. The constructor subscribes to the view's events,
 * then fills the view with the predefined fields, the font description and the three text
 * definitions. Edited texts are copied back to the model only when the view closes, while font and
 * colour reach the model as soon as the font dialog is confirmed. Saving to preferences is not
 * done here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.Framework.ViewPrinter;


namespace VelmeTro.Framework
{
	internal class HeaderFooterPresenter
	{
		private IHeaderFooterModel _model;
		private IHeaderFooterView _view;
	
	
		public HeaderFooterPresenter(IHeaderFooterView view, IHeaderFooterModel model)
		{
			_view = view;
			_model = model;
			
			_view.SelectFont += new SelectFontEventHandler(_view_SelectFont);
			_view.Closing+=new FormClosingEventHandler(_view_Closing);

			_view.SetPredefinedFields(HeaderFooterModel.PredefinedFields);
			
			_view.ShowFontDescription(_model.FontDescription);
            _view.CentreJustifiedText = _model.CentreTextDefinition;
            _view.LeftJustifiedText = _model.LeftTextDefinition;
            _view.RightJustifiedText = _model.RightTextDefinition;
		}

		private void _view_Closing(object sender, FormClosingEventArgs e)
		{
			// Texts flow back only at closing, so the model sees no edits while the dialog is
			// open.
			_model.CentreTextDefinition = _view.CentreJustifiedText;
			_model.LeftTextDefinition = _view.LeftJustifiedText;
			_model.RightTextDefinition = _view.RightJustifiedText;
		}

		private void _view_SelectFont(object sender, EventArgs e)
		{
            using (SafeFontDialog fontDlg = new SafeFontDialog())
            {
                fontDlg.AllowVerticalFonts = false;
                fontDlg.ShowColor = true;

                DialogResult result = fontDlg.ShowDialog();
                // On cancel the model keeps its previous font and colour.
                if (result == DialogResult.OK)
                {
                    _model.Font = fontDlg.Font;
                    _model.Color = fontDlg.Color;
                    _view.ShowFontDescription(_model.FontDescription);
                }
            }
		}
	}
}
