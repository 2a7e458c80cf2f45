/*
 * Builds a grid scan pattern. A PatternBoundary rectangle in stage coordinates is tiled with
 * FieldOfView-sized rectangles placed StepSize apart, starting at the boundary's top-left corner.
 * Each change to FieldOfView, StepSize, PatternBoundary, PatternSize or Origin goes through
 * ApplyChanges. Unless updates are suspended, ApplyChanges takes the grid size from the Fields
 * property and rebuilds the whole FieldsCollection. AddPoint grows the boundary by whole steps
 * until it reaches a point, Shrink pulls the edge nearer a point inward, and both leave the
 * rebuild to ApplyChanges. The grid is capped at 300 by 300, and allocation falls back to smaller
 * grids when memory runs out.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace VelmeTro.Framework.StageViewer
{
	public class RectangularPattern : ScanPatternBase
	{
		/// <summary>
		/// Caps on the grid ApplyChanges builds, so the collection holds at most 90,000 rectangles.
		/// </summary>
		private const int MaxFieldsWide = 300;
		private const int MaxFieldsHigh = 300;

		private SizeF _fieldOfView;

      private SizeF _stepSize;
		private RectangleF _patternBoundary;

		private FieldsCollection _fieldsCollection;
		private bool _drawBoundary;

		/// <summary>
		/// Both pens are created lazily in Draw and released in Dispose.
		/// </summary>
		private Pen rectanglesPen;
		private Pen boundaryPen;

		public RectangularPattern()
		{
			CreateFieldsCollection();
		}

 
		/// <summary>
		/// Releases both pens and nulls them so a later Draw would create new ones; the base call
		/// runs even if releasing a pen throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (this.rectanglesPen != null)
				{
					this.rectanglesPen.Dispose();
					this.rectanglesPen = null;
				}
				if (this.boundaryPen != null)
				{
					this.boundaryPen.Dispose();
					this.boundaryPen = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The step equals the field of view, so adjacent fields abut with neither overlap nor gap.
		/// The collection stays null until ApplyChanges or AddPoint creates it.
		/// </summary>
		public RectangularPattern(SizeF fieldOfView)
		{
			this._fieldOfView = fieldOfView;
         this._stepSize = fieldOfView;
		}

      public override SizeF FieldOfView
		{
			get { return this._fieldOfView; }
			set
			{
				if (this._fieldOfView != value)
				{
					this._fieldOfView = value;
					ApplyChanges();
				}
			}
		}

		[XmlIgnore]
		public override FieldsCollection FieldsCollection
		{
			get { return this._fieldsCollection; }
		}

		/// <summary>
		/// The boundary outline is drawn only when there are fields and DrawBoundary is set.
		/// </summary>
		internal override void Draw(Graphics g, IPositionConverter converter)
		{
			if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
			{
				if (this.rectanglesPen == null)
					this.rectanglesPen = new Pen (Color.SlateGray);

				RectangleF[] stagePosSpaceRects = this._fieldsCollection.ToArray();
				RectangleF[] pixelPosSpaceRects = converter.ConvertStagePosToPixelPos(stagePosSpaceRects);
				if (pixelPosSpaceRects != null && pixelPosSpaceRects.Length > 0)
					g.DrawRectangles(this.rectanglesPen, pixelPosSpaceRects);

				if (this.DrawBoundary)
				{
					if (this.boundaryPen == null)
						this.boundaryPen = new Pen(Color.IndianRed);

					RectangleF pixelBounds = converter.ConvertStagePosToPixelPos(this.PatternBoundary);
					g.DrawRectangle(this.boundaryPen, pixelBounds.X, pixelBounds.Y, pixelBounds.Width, pixelBounds.Height);
				}
			}
		}

		/// <summary>
		/// Updates are suspended so the boundary writes below do not each rebuild the grid.
		/// EndUpdate in the finally block runs ApplyChanges once, even if a step throws.
		/// </summary>
		public override void AddPoint(double stagePositionX, double stagePositionY)
		{
			try
			{
				BeginUpdate();
				if (this._fieldsCollection == null) CreateFieldsCollection();

				// With no fields yet, the boundary becomes one field centered on the point.
				// Example: FieldOfView 4x4 at (10, 10) gives (8, 8, 4, 4).
				if (this._fieldsCollection.Count == 0)
				{
					// adding first point
               double left = stagePositionX - this.FieldOfView.Width / 2;
               double top = stagePositionY - this.FieldOfView.Height / 2;
					this.PatternBoundary = new RectangleF((float)left, (float)top, this.FieldOfView.Width, this.FieldOfView.Height);
				}
				else
				{
					double left = this.PatternBoundary.Left;
					double top = this.PatternBoundary.Top;
					double width = this.PatternBoundary.Width;
					double height = this.PatternBoundary.Height;

					double right = this.PatternBoundary.Left + this.PatternBoundary.Width;
					double bottom = this.PatternBoundary.Top + this.PatternBoundary.Height;

					double addedX = stagePositionX;	// the point is taken as the field center
					double addedY = stagePositionY;

					// A point already inside the boundary changes nothing.
					if (! this.PatternBoundary.Contains((float)addedX, (float)addedY))
					{	//we are adding a point, but the point is not contained in the pattern boundary area
						//and thus we need to expand the boundary by adding the same number of fields as the set step size
						//in that direction
						if (stagePositionX < left) //then we simply prepend / insert fields to the left
						{
                     // Grows to the left by the smallest whole number of steps that reaches the
                     // point. Example: left 0, width 10, step 2 and x = -3 give ceil(3 / 2) = 2
                     // steps, so left becomes -4 and width becomes 14.
                     double pattWidth = left - stagePositionX;
                     double numFieldsToAddToTheWidth = Math.Ceiling(pattWidth / this.StepSize.Width);
                     left -= numFieldsToAddToTheWidth * this.StepSize.Width;
                     width += numFieldsToAddToTheWidth * this.StepSize.Width;
                  }
						else if (stagePositionX > right) //then append ...
						{
                     // Growing to the right only widens the boundary; the left edge stays where it
                     // is.
                     double pattWidth = stagePositionX - right;
                     double numFieldsToAddToTheWidth = Math.Ceiling(pattWidth / this.StepSize.Width);
                     width += numFieldsToAddToTheWidth * this.StepSize.Width;
						}

						// Vertical growth is checked separately, so a point beyond a corner grows
						// the boundary in both directions.
						if (stagePositionY < top)
						{
							//then we simply prepend / insert fields to the top
                     double pattHeight = top - stagePositionY;
                     double numFieldsToAddToTheHeight = Math.Ceiling(pattHeight / this.StepSize.Height);
                     top -= numFieldsToAddToTheHeight * this.StepSize.Height;
                     height += numFieldsToAddToTheHeight * this.StepSize.Height;
						}
						else if (stagePositionY > bottom)
						{
							//then append ...
                     double pattHeight = stagePositionY - bottom;
                     double numFieldsToAddToTheHeight = Math.Ceiling(pattHeight / this.StepSize.Height);
                     height += numFieldsToAddToTheHeight * this.StepSize.Height;
						}

						this.PatternBoundary = new RectangleF((float)left, (float)top, (float)width, (float)height);
					}
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Shrinks the boundary instead of removing a single field, so there is no removed index to
		/// report and the result is always -1.
		/// </summary>
		public override int RemovePoint(double stagePositionX, double stagePositionY)
		{
			Shrink(stagePositionX, stagePositionY);
			return -1;
		}

		public override RectangleF PatternBoundary
		{
			get { return this._patternBoundary; }
			set
			{
				if (this._patternBoundary != value)
				{
					this._patternBoundary = value;
					ApplyChanges();
				}
			}
		}

		public bool DrawBoundary
		{
			get { return this._drawBoundary; }
			set { this._drawBoundary = value; }
		}

		/// <summary>
		/// The setter keeps the boundary's location and changes only its size, then runs
		/// ApplyChanges again even if the boundary setter has already run it.
		/// </summary>
		public SizeF PatternSize
		{
			get { return this.PatternBoundary.Size; }
			set
			{
				RectangleF patternRect = this.PatternBoundary;
				if (patternRect.Size != value)
				{
					patternRect.Size = value;
					this.PatternBoundary = patternRect;
					ApplyChanges();
				}
			}
		}

		/// <summary>
		/// Gives the number of fields across and down that cover the boundary. When the field of
		/// view is larger than the step, the overlap past the last step is subtracted first, and a
		/// leftover above 0.01 counts as one more partial field. Example: width 11, step 2 and
		/// field of view 3 give an overlap of 1, so 10 / 2 = 5 with no remainder, and the grid is 5
		/// fields wide. A zero step gives 0.
		/// </summary>
		public Size Fields
		{

			get
			{
				decimal w = (decimal)this.PatternBoundary.Width;	
				decimal sw = (decimal)this.StepSize.Width;
				int wide;
				if (sw == 0)
					wide = 0;
				else
				{
					decimal ow = (decimal)this.FieldOfView.Width - sw;
					if (ow > 0 && w > ow)
						w -= ow;
					decimal div = w / sw;
					wide = (int) decimal.Floor(div);
					decimal remainder = decimal.Remainder(w,sw);
               // Here remainder > 0.01 means that there is a fraction of a field at the end.
					if (remainder > (decimal)0.01)
						wide++;
				}
				decimal h = (decimal)this.PatternBoundary.Height;
				decimal sh = (decimal)this.StepSize.Height;
				int high;
				if (sh == 0)
					high = 0;
				else
				{
					decimal oh = (decimal)this.FieldOfView.Height - sh;
					if (oh > 0 && h > oh)
						h -= oh;
					decimal div = h / sh;
					high = (int) decimal.Floor(div);
               // Here remainder > 0.01 means that there is a fraction of a field at the end.
					decimal remainder = decimal.Remainder(h,sh);
					if (remainder > (decimal)0.01)
						high++;
				}

				return new Size(wide,high);
			}
			// Inverse of the getter. With overlap, the width is step times count plus the overlap;
			// otherwise it is step times (count minus 1) plus one field. Example: step 2, field of
			// view 3 and 5 fields give 2 times 5 plus 1 = 11, which the getter turns back into 5.
			set
			{
				RectangleF patternRect = this.PatternBoundary;
				if (this.FieldOfView.Width > this.StepSize.Width)
					patternRect.Width = (float)(this.StepSize.Width * value.Width) + (this.FieldOfView.Width - this.StepSize.Width);
				else
					patternRect.Width = (float)(this.StepSize.Width * (value.Width - 1)) + this.FieldOfView.Width;
				if (this.FieldOfView.Height > this.StepSize.Height)
					patternRect.Height = (float)(this.StepSize.Height * value.Height) + (this.FieldOfView.Height - this.StepSize.Height);
				else
					patternRect.Height = (float)(this.StepSize.Height * (value.Height - 1)) + this.FieldOfView.Height;
				this.PatternBoundary = patternRect;
			}

		}

		public override SizeF StepSize
		{
			get { return this._stepSize; }
			set
			{
				if (this._stepSize != value)
				{
					this._stepSize = value;
					ApplyChanges();
				}
			}
		}

		/// <summary>
		/// Moving the origin shifts the boundary without resizing it, and the grid is rebuilt at
		/// the new place.
		/// </summary>
		public override PointF Origin
		{
			get { return this.PatternBoundary.Location; }
			set
			{
				RectangleF patternRect = this.PatternBoundary;
				patternRect.Location = value;
				if (this.PatternBoundary != patternRect)
				{
					this.PatternBoundary = patternRect;
					ApplyChanges();
				}
			}
		}

		/// <summary>
		/// Acts only when there are fields and the point lies inside the boundary. Whole
		/// FieldOfView widths, not steps, are removed from whichever side of the boundary's center
		/// the point falls on, until that edge is within one field of view of the point. Example:
		/// left 0, width 10, field of view 2 and x = 3 (center 5) move left to 2 and width to 8.
		/// </summary>
		public void Shrink(double stagePositionX, double stagePositionY)
		{
			if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
			{
				if (this.PatternBoundary.Contains((float)stagePositionX, (float)stagePositionY))
				{
					double left = this.PatternBoundary.Left;
               double bottom = this.PatternBoundary.Top;
					double width = this.PatternBoundary.Width;
					double height = this.PatternBoundary.Height;

					double removedX = stagePositionX;
					double removedY = stagePositionY;

					if (this.PatternBoundary.Contains((float)removedX, (float)removedY))
					{
						double xCenter = left + (width / 2);
                  double yCenter = bottom + (height / 2);
						// With a width of zero or less the trimming loops below would not make
						// progress, so this case throws InvalidOperationException instead.
						if (this.FieldOfView.Width > 0)
						{
							if (removedX < xCenter)
							{
								//then we remove fields from the left
								while (left < (removedX - this.FieldOfView.Width))
								{
									left += this.FieldOfView.Width;
									width -= this.FieldOfView.Width;
								}
							}
							else
							{
								//then remove fields from the right
								while ((left + width) > (removedX + this.FieldOfView.Width))
									width -= this.FieldOfView.Width;
							}
						}
						else
							throw new System.InvalidOperationException("FieldOfView.Width is less than or equal to 0");
						if (this.FieldOfView.Height > 0)
						{
							if (removedY < yCenter)
							{
								//then we remove fields from the top
								while (bottom < (removedY - this.FieldOfView.Height))
								{
									bottom += this.FieldOfView.Height;
									height -= this.FieldOfView.Height;
								}
							}
							else
							{
								//then remove fields from the bottom
								while ((bottom + height) > (removedY + this.FieldOfView.Height))
									height -= this.FieldOfView.Height;
							}
						}
						else
							throw new System.InvalidOperationException("FieldOfView.Height is less than or equal to 0");
					}
					// ApplyChanges is called explicitly so the grid is rebuilt even when the
					// boundary setter saw no change and skipped it.
					this.PatternBoundary = new RectangleF((float)left, (float)bottom, (float)width, (float)height);
					ApplyChanges();
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole field list from the current boundary, step and field of view; does
		/// nothing while updates are suspended.
		/// </summary>
		protected override void ApplyChanges()
		{
			if (! this.SuspendUpdate)
			{
				// we need to (re)create the fields collecion here ...
				// basically Fields (property) * FieldOfView (property) should get us all the rectangles / fields
				int newWidth = this.Fields.Width;
				int newHeight = this.Fields.Height;
				RectangleF[] newFields = null;
            if (newHeight > MaxFieldsHigh)
            {
               newHeight = MaxFieldsHigh;
            }
            if (newWidth > MaxFieldsWide)
            {
               newWidth = MaxFieldsWide;
            }
            // Below several catch so that if there is insufficent memory, it tries to allocate with less pixels
            // first decreasing the field count then the pixel counts the total allocation
				try
				{
               newFields = new RectangleF[newWidth * newHeight];
				}
				catch (OutOfMemoryException)
				{
               // On OutOfMemoryException both counts are halved and allocation is retried until it
               // succeeds. Halving ends at 0, where an empty array is allocated. Example: 300 by
               // 300 falls to 150 by 150, then to 75 by 75.
               newWidth /= 2;
               newHeight /= 2;

               while(newFields == null && newWidth >= 0 && newHeight >= 0)
					{
						try
						{
							newFields = new RectangleF[newWidth * newHeight];
						}
						catch (OutOfMemoryException)
						{
                     newWidth /= 2;
                     newHeight /= 2;
						}
					}
				}

            // Only when both counts differ from the current Fields values is Fields set to the
            // reduced counts, which rewrites the boundary size. BeginUpdate keeps that write from
            // rebuilding partway, and EndUpdate then calls ApplyChanges again with the new
            // boundary.
            if (this.Fields.Width != newWidth)
            {
               if (this.Fields.Height != newHeight)
               {
                  this.BeginUpdate();
                  this.Fields = new Size(newWidth, newHeight);
                  this.EndUpdate();
               }
            }
				
				// Fields are stored column by column at index i times newHeight plus j, so with 2
				// columns and 3 rows, indexes 0 to 2 form the left column. Each field starts at
				// the boundary's top-left corner plus whole steps and has the field-of-view size.
				int index = 0;
				for (int i = 0; i < newWidth; i++)
					for (int j = 0; j < newHeight; j++)
					{
						RectangleF newField = new RectangleF();
						newField.X = (float) (this.PatternBoundary.Left + i * this.StepSize.Width);
						newField.Y = (float) (this.PatternBoundary.Top + j * this.StepSize.Height);
						newField.Width = this.FieldOfView.Width;
						newField.Height = this.FieldOfView.Height;
						newFields[index] = newField;
						index++;
					}
				// Clear and AddRange replace the contents of the existing collection, so the
				// FieldsChanged subscription made when it was created stays in place.
				if (this._fieldsCollection == null)
					CreateFieldsCollection();
				else
					this._fieldsCollection.Clear();
				this._fieldsCollection.AddRange(newFields);
			}
		}

		private void CreateFieldsCollection()
		{
			this._fieldsCollection = new FieldsCollection();
			this._fieldsCollection.FieldsChanged += new EventHandler(this.fieldsCollection_FieldsChanged);
		}

		/// <summary>
		/// Turns each collection change into ScanPatternChanged, with this pattern as the sender.
		/// </summary>
		private void fieldsCollection_FieldsChanged(object sender, EventArgs e)
		{
			OnScanPatternChanged(this, EventArgs.Empty);
		}
	}
}
