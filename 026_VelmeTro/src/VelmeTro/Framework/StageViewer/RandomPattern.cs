/*
 * Keeps a free-form set of scan fields, each a FieldOfView-sized rectangle centered on a stage
 * point the caller gives. AddPoint and RemovePoint map onto AddField and RemoveContainingField,
 * which edit the FieldsCollection and raise FieldAdded or FieldRemoved with the rectangle and
 * index. The collection's FieldsChanged event is forwarded as the base ScanPatternChanged. There
 * is no grid here, so step size, origin and boundary read as empty values and ignore writes. Draw
 * converts the stored stage rectangles to pixel space through the supplied converter and outlines
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace VelmeTro.Framework.StageViewer
{
    public class RandomPattern : ScanPatternBase
    {
        public delegate void FieldEventHandler(object sender, FieldEventArgs e);

        public event FieldEventHandler FieldAdded;
        public event FieldEventHandler FieldRemoved;

        private SizeF _fieldOfView;
        private FieldsCollection _fieldsCollection;
        /// <summary>
        /// Created on the first Draw that has fields, then reused.
        /// </summary>
        private Pen rectanglesPen;
        private List<object> tags = new List<object>();

        public RandomPattern()
        {
            CreateFieldsCollection();
        }

        /// <summary>
        /// Leaves the fields collection null; AddField creates it on the first add.
        /// </summary>
        public RandomPattern(SizeF fieldOfView)
        {
            this._fieldOfView = fieldOfView;
        }

        public override void AddPoint(double stagePositionX, double stagePositionY)
        {
            AddField(stagePositionX, stagePositionY);
        }

        /// <summary>
        /// Centers a FieldOfView-sized rectangle on the stage point, appends it and returns its
        /// index. Example: FieldOfView 4x2 and point (10, 5) give the rectangle (8, 4, 4, 2).
        /// Fields may overlap, and duplicates are not checked.
        /// </summary>
        public int AddField(double stagePositionX, double stagePositionY)
        {
            int newIndex = -1;
            if (this._fieldsCollection == null)
                CreateFieldsCollection();

            float x = (float)(stagePositionX - this.FieldOfView.Width / 2);
            float y = (float)(stagePositionY - this.FieldOfView.Height / 2);
            RectangleF newField = new RectangleF(x, y, this.FieldOfView.Width, this.FieldOfView.Height);
            this._fieldsCollection.Add(newField);
            newIndex = this._fieldsCollection.Count - 1;

            // Raised after the add, so handlers already find the new field at newIndex.
            RaiseFieldAddedEvent(this, new FieldEventArgs(newField, newIndex));

            return newIndex;
        }

        protected void RaiseFieldAddedEvent(object sender, FieldEventArgs e)
        {
            if (this.FieldAdded != null)
                FieldAdded(sender, e);
        }

        protected void RaiseFieldRemovedEvent(object sender, FieldEventArgs e)
        {
            if (this.FieldRemoved != null)
                FieldRemoved(sender, e);
        }

        public override int RemovePoint(double stagePositionX, double stagePositionY)
        {
            return RemoveContainingField(stagePositionX, stagePositionY);
        }

        /// <summary>
        /// Removes only the first field in index order that contains the point and returns its old
        /// index, or -1 when none does. FieldRemoved fires only on an actual removal, after the
        /// field is gone.
        /// </summary>
        public int RemoveContainingField(double stagePositionX, double stagePositionY)
        {
            RectangleF removedField = RectangleF.Empty;
            int removedIndex = -1;
            if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
            {
                removedIndex = this.GetContainingFieldIndex(stagePositionX, stagePositionY);
                if (removedIndex >= 0)
                {
                    // Read before RemoveAt so the event can carry the removed rectangle.
                    removedField = this._fieldsCollection[removedIndex];
                    this._fieldsCollection.RemoveAt(removedIndex);
                }
            }

            if (removedIndex >= 0)
                RaiseFieldRemovedEvent(this, new FieldEventArgs(removedField, removedIndex));

            return removedIndex;
        }

        /// <summary>
        /// Returns the lowest matching index, or -1 when the collection is null, empty or has no
        /// match. RectangleF.Contains counts the left and top edges as inside and the right and
        /// bottom edges as outside, so a point on the shared edge of two abutting fields matches
        /// the field to its right or below.
        /// </summary>
        public int GetContainingFieldIndex(double stagePositionX, double stagePositionY)
        {
            int foundIndex = -1;
            if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
                for (int i = 0; i < this._fieldsCollection.Count; i++)
                    if (this._fieldsCollection[i].Contains((float)stagePositionX, (float)stagePositionY))
                    {
                        foundIndex = i;
                        break;
                    }
            return foundIndex;
        }

        internal override void Draw(Graphics g, IPositionConverter converter)
        {
            if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
            {
                if (this.rectanglesPen == null)
                    this.rectanglesPen = new Pen(Color.SlateGray);

                // Rectangles are converted in one batch; nothing is drawn if the converter returns
                // null or an empty array.
                RectangleF[] stagePosSpaceRects = this._fieldsCollection.ToArray();
                RectangleF[] pixelPosSpaceRects = converter.ConvertStagePosToPixelPos(stagePosSpaceRects);

                if (pixelPosSpaceRects != null && pixelPosSpaceRects.Length > 0)
                    g.DrawRectangles(this.rectanglesPen, pixelPosSpaceRects);
            }
        }

        public override SizeF FieldOfView
        {
            get { return this._fieldOfView; }
            set
            {
                // Resizes every existing field to the new size while keeping its center. Example:
                // field (8, 4, 4, 2) with a new size of 2x2 has center (10, 5) and becomes (9, 4,
                // 2, 2).
                if (this._fieldOfView != value)
                {
                    this._fieldOfView = value;
                    if (this._fieldsCollection != null && this._fieldsCollection.Count > 0)
                    {
                        // The new rectangles go into a separate list first, because each one is
                        // computed from the old rectangle at the same index.
                        FieldsCollection newFields = new FieldsCollection();

                        for (int i = 0; i < this._fieldsCollection.Count; i++)
                        {
                            RectangleF oldField = this._fieldsCollection[i];
                            PointF center = new PointF(oldField.X + oldField.Width / 2, oldField.Y + oldField.Height / 2);
                            float left = center.X - this.FieldOfView.Width / 2;
                            float top = center.Y - this.FieldOfView.Height / 2;
                            newFields.Add(new RectangleF(left, top, this.FieldOfView.Width, this.FieldOfView.Height));
                        }

                        this._fieldsCollection.Clear();
                        this._fieldsCollection.AddRange(newFields);
                    }
                }
            }
        }

        /// <summary>
        /// A free-form pattern has no grid spacing, so this is always empty and writes are
        /// discarded.
        /// </summary>
        public override SizeF StepSize
        {
            get { return SizeF.Empty; }
            set { }
        }

        /// <summary>
        /// Taken from PatternBoundary, which is always empty here, so this always reads as (0, 0).
        /// </summary>
        public override PointF Origin
        {
            get { return this.PatternBoundary.Location; }
            set { }
        }

        public override RectangleF PatternBoundary
        {
            get { return RectangleF.Empty; }
            set { }
        }

        public override FieldsCollection FieldsCollection
        {
            get { return this._fieldsCollection; }
        }

        /// <summary>
        /// Detaches the handler from any previous collection before replacing it, so the old
        /// collection stops raising changes on this pattern.
        /// </summary>
        private void CreateFieldsCollection()
        {
            if (this._fieldsCollection != null)
                this._fieldsCollection.FieldsChanged -= new EventHandler(fieldsCollection_FieldsChanged);
            this._fieldsCollection = new FieldsCollection();
            this._fieldsCollection.FieldsChanged += new EventHandler(fieldsCollection_FieldsChanged);
        }

        private void fieldsCollection_FieldsChanged(object sender, EventArgs e)
        {
            OnScanPatternChanged(this, EventArgs.Empty);
        }
    }
}
