/*
 * Keyboard navigation for the thumbnail area of a RALVONOGallery, which must be its direct parent.
 * Each key press takes the last entry of the gallery's SelectedItems as the current position
 * (m_Counter). A plain arrow moves a single selection to the next or previous thumbnail. In
 * MultiSelect mode, Ctrl plus an arrow grows or shrinks the selection by one. m_bControlKeyDown is
 * set on Ctrl presses and cleared on any key release.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for GalleryPanel.
	/// </summary>
	[ToolboxItem(false)]
	public class GalleryPanel: RALVONOControlPanel
	{
		//--------------------------------------------------------------------------------------------------
		// GalleryPanel()
		//--------------------------------------------------------------------------------------------------
		public GalleryPanel()
		{
		}

		//--------------------------------------------------------------------------------------------------
		// OnKeyUp()
		//--------------------------------------------------------------------------------------------------
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			
			// The parent is assumed to always be a RALVONOGallery, and the cast throws otherwise.
			RALVONOGallery Gallery = (RALVONOGallery)this.Parent;
			// Any key release clears the Ctrl flag, whichever key it was.
			Gallery.m_bControlKeyDown = false;
		}

		//--------------------------------------------------------------------------------------------------
		// IsInputKey()
		//--------------------------------------------------------------------------------------------------
		protected override bool IsInputKey(Keys key)
		{
			// Claiming the four arrow keys as input stops them from moving focus between controls;
			// other keys keep the base decision.
			switch (key)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;		// we want it !
				default:
					return base.IsInputKey(key);
			}
		}

		//--------------------------------------------------------------------------------------------------
		// OnKeyDown()
		//--------------------------------------------------------------------------------------------------
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			RALVONOGallery Gallery = (RALVONOGallery)this.Parent;
			if (Gallery.SelectedItems.Count == 0)
				return;

			RALVONOThumbnail SelectedThumb = (RALVONOThumbnail)Gallery.SelectedItems[Gallery.SelectedItems.Count-1];
			Gallery.m_Counter = SelectedThumb.Index;
			// The flag is set here only when Ctrl is the sole modifier.
			if( e.Modifiers == Keys.Control )
				Gallery.m_bControlKeyDown = true;
		}
		//--------------------------------------------------------------------------------------------------
		// ProcessCmdKey()
		//--------------------------------------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// This methos is overridden for correct processing of arrow keys
			// ATTENTION: The focus for this method has to be in the thumb display area
			// If not, the user has to click on any point in this area.
			
			RALVONOGallery Gallery = (RALVONOGallery)this.Parent;
			// With nothing selected there is no position to move from, so the key is ignored
			// without focusing or refreshing.
			if (Gallery.SelectedItems.Count == 0)
				return false;

			RALVONOThumbnail SelectedThumb = (RALVONOThumbnail)Gallery.SelectedItems[Gallery.SelectedItems.Count-1];
			
			// m_Counter is not advanced by the moves below; the next call reads it again from
			// SelectedItems.
			Gallery.m_Counter = SelectedThumb.Index;
			// 0x100 is the Windows WM_KEYDOWN message, so only key presses move the selection;
			// WParam carries the key code.
			if(msg.Msg==0x100)
			{
				Keys c = (Keys)((int)msg.WParam);
				if (Gallery.m_Thumbs.Count > 0)
				{
					// The mask also matches Ctrl held with other modifiers. Outside MultiSelect
					// mode, Ctrl sets the flag but moves nothing, because the plain-arrow branch
					// is an else.
					if (c == Keys.Down &&  (Control.ModifierKeys & Keys.Control) == Keys.Control || 
						c == Keys.Right && (Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						Gallery.m_bControlKeyDown = true;
						// The bound check keeps m_Counter+1 inside m_Thumbs, so at the last thumb
						// the key does nothing.
						if (Gallery.SelectionMode == EnumGallerySelectionMode.MultiSelect && Gallery.m_Counter < Gallery.m_Thumbs.Count-1)
						{
							if (Gallery.m_bMultiSelectWithMouse)
							{
								Gallery.ClearItemsSaveLastSelected(false);
								Gallery.m_bMultiSelectWithMouse = false;
							}
	
							RALVONOThumbnail OldThumb = Gallery.m_Thumbs[Gallery.m_Counter];
							RALVONOThumbnail NewThumb = Gallery.m_Thumbs[Gallery.m_Counter+1];
							// Example with thumbs 0 to 4 and thumb 2 selected: Ctrl+Right selects
							// 3, then 4; Ctrl+Left from 4 finds 3 already selected, so it
							// deselects 4 and shrinks the range.
							if (NewThumb.Selected)
							{
								OldThumb.Selected = false;
								Gallery.SelectedItems.Remove(OldThumb);
							}
							else
							{
								NewThumb.Selected = true;
								Gallery.SelectedItems.Add(NewThumb);
							}
							// The second argument is true for forward moves and false in the
							// Up/Left branches.
							Gallery.CheckForScroll(NewThumb, true);
							Gallery.UpdateSelection();
						}
					}
					else if (c == Keys.Down || c == Keys.Right)
					{
						if (Gallery.m_Counter < Gallery.m_Thumbs.Count-1)
						{
							Gallery.ClearSelectedItemList();
							RALVONOThumbnail NewThumb = Gallery.m_Thumbs[Gallery.m_Counter+1];
							NewThumb.Selected = true;
							Gallery.SelectedItems.Add(NewThumb);
							Gallery.CheckForScroll(NewThumb, true);
							Gallery.UpdateSelection();
						}
					}
					
					// Mirror of the Down/Right handling, stepping to m_Counter-1, with m_Counter >
					// 0 as the bound.
					if (c == Keys.Up   && (Control.ModifierKeys & Keys.Control) == Keys.Control || 
						c == Keys.Left && (Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						Gallery.m_bControlKeyDown = true;
						if (Gallery.SelectionMode == EnumGallerySelectionMode.MultiSelect && Gallery.m_Counter > 0)
						{
							if (Gallery.m_bMultiSelectWithMouse)
							{
								Gallery.ClearItemsSaveLastSelected(false);
								Gallery.m_bMultiSelectWithMouse = false;
							}

							RALVONOThumbnail OldThumb = Gallery.m_Thumbs[Gallery.m_Counter];
							RALVONOThumbnail NewThumb = Gallery.m_Thumbs[Gallery.m_Counter-1];
							if (NewThumb.Selected)
							{
								OldThumb.Selected = false;
								Gallery.SelectedItems.Remove(OldThumb);
							}
							else
							{
								NewThumb.Selected = true;
								Gallery.SelectedItems.Add(NewThumb);
							}
							Gallery.CheckForScroll(NewThumb, false);
							Gallery.UpdateSelection();
						}
					}
					else if (c == Keys.Up || c == Keys.Left)
					{
						if (Gallery.m_Counter > 0)
						{
							Gallery.ClearSelectedItemList();
							RALVONOThumbnail NewThumb = Gallery.m_Thumbs[Gallery.m_Counter-1];
							NewThumb.Selected = true;
							Gallery.SelectedItems.Add(NewThumb);
							Gallery.CheckForScroll(NewThumb, false);
							Gallery.UpdateSelection();
						}
					}
				}
			}
			// Focus is taken back and the gallery repainted after every key that reaches this
			// point, arrow or not.
			this.Focus ();			// WAR Keyboard
			Gallery.Refresh ();
			// Returning false lets the key continue to normal handling such as OnKeyDown.
			return false;
		}

	}
}
