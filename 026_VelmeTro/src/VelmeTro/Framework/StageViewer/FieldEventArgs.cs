/*
 * Event data for RandomPattern's FieldAdded and FieldRemoved: the field rectangle in stage
 * coordinates, and the index it had in the fields collection when the event was raised.
 */
using System;
using System.Drawing;

namespace VelmeTro.Framework.StageViewer
{
	public class FieldEventArgs : EventArgs
	{
		private RectangleF _field;
		private int _index;

		public FieldEventArgs(RectangleF field, int index)
		{
			this._field = field;
			this._index = index;
		}

		public RectangleF Field
		{
			get { return this._field; }
			set { this._field = value; }
		}

		public int Index
		{
			get { return this._index; }
			set { this._index = value; }
		}
	}
}
