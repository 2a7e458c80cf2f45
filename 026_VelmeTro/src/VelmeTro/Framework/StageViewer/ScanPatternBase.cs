/*
 * Defines what every scan pattern provides: field size, step, origin, boundary, point editing,
 * drawing through a position converter, and a FieldsCollection. BeginUpdate sets a single suspend
 * flag that derived ApplyChanges implementations check, and EndUpdate clears it and always calls
 * ApplyChanges, so a paired call gives one rebuild. The flag is not counted, so the first
 * EndUpdate ends any nesting. XmlInclude lets XmlSerializer handle both derived types through
 * base-typed references.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace VelmeTro.Framework.StageViewer
{
	[XmlInclude(typeof(RectangularPattern))]
	[XmlInclude(typeof(RandomPattern))]
	public abstract class ScanPatternBase : IDisposable
	{
		private bool _suspendUpdate;

		public abstract SizeF FieldOfView { get; set; }
		public abstract SizeF StepSize { get; set; }
		public abstract PointF Origin { get; set; }
		public abstract RectangleF PatternBoundary { get; set; }

		public abstract void AddPoint(double stagePositionX, double stagePositionY);
		public abstract int RemovePoint(double stagePositionX, double stagePositionY);
		public abstract FieldsCollection FieldsCollection { get; }


		internal abstract void Draw(Graphics g, IPositionConverter converter);

		protected ScanPatternBase()
		{
			this._suspendUpdate = false;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public virtual void BeginUpdate()
		{
			this._suspendUpdate = true;
		}

		public virtual void EndUpdate()
		{
			this._suspendUpdate = false;
			ApplyChanges();
		}
 
		public event EventHandler ScanPatternChanged;

		protected void OnScanPatternChanged(object sender, EventArgs e)
		{
			if (ScanPatternChanged != null) ScanPatternChanged(sender, e);
		}

		protected bool SuspendUpdate { get { return this._suspendUpdate; } }

		protected virtual void ApplyChanges()
		{
		}

		protected virtual void OnDispose()
		{
		}
	}
}
