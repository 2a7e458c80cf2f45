/*
 * Holds an ordered list of scan patterns and reports changes to it. Adds, inserts, sets and
 * removes made through List pass through CollectionBase's hooks. Those hooks check the type,
 * subscribe to or unsubscribe from each pattern's ScanPatternChanged, and raise PatternAdded or
 * PatternRemoved followed by PatternsChanged. A change inside a contained pattern is relayed
 * through the internal PatternsItemChanged event, with that pattern as sender.
 */
using System;
using System.Collections;

namespace VelmeTro.Framework.StageViewer
{
	public class ScanPatternsCollection : CollectionBase
	{
		public delegate void PatternEventHandler(object sender, PatternEventArgs e);

		private readonly Type TypeOfScanPatternBase = typeof(ScanPatternBase);

		public event EventHandler PatternsChanged;
		internal event EventHandler PatternsItemChanged;
		public event PatternEventHandler PatternAdded;
		public event PatternEventHandler PatternRemoved;

		public int Add(ScanPatternBase pattern)
		{
			return List.Add(pattern);
		}

		/// <summary>
		/// InnerList skips OnValidate and the insert hooks, so the loop subscribes to and raises
		/// PatternAdded for each pattern itself, then raises PatternsChanged once for the whole
		/// range.
		/// </summary>
		public void AddRange(ScanPatternBase[] range)
		{
			InnerList.AddRange(range);	// Note use of InnerList!
										// This avoids validation on a one-by-one basis
			foreach (ScanPatternBase pattern in range)
			{
				pattern.ScanPatternChanged += new EventHandler(pattern_ScanPatternChanged);
				OnPatternAdded(this, new PatternEventArgs(pattern));
			}
			OnPatternsChanged(this, EventArgs.Empty);
		}

		public void Insert(int index, ScanPatternBase value)
		{
			List.Insert(index, value);
		}

		public void Remove(ScanPatternBase pattern)
		{
			List.Remove(pattern);
		}

		public int IndexOf(ScanPatternBase value)
		{
			return List.IndexOf(value);
		}

		public bool Contains(ScanPatternBase value)
		{			
			return List.Contains(value);
		}

		public ScanPatternBase this[int index]
		{
			get { return (ScanPatternBase)List[index]; }
			set { List[index] = value; }
		}

		public void CopyTo(ScanPatternBase[] array, int index)
		{
         ((ICollection)this).CopyTo(array, index);
		}

		/// <summary>
		/// Removes items one at a time through List, starting from the end so the remaining indexes
		/// stay valid. Each removal runs OnRemoveComplete, which unsubscribes and raises
		/// PatternRemoved; the base Clear then finds an empty list.
		/// </summary>
		protected override void OnClear()
		{
			for (int i = List.Count - 1; i >= 0; i--)
			{
				List.RemoveAt(i);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			ScanPatternBase scanPattern = value as ScanPatternBase;
			scanPattern.ScanPatternChanged += new EventHandler(pattern_ScanPatternChanged);
			OnPatternAdded(this, new PatternEventArgs(scanPattern));
			OnPatternsChanged(this, EventArgs.Empty);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			ScanPatternBase scanPattern = value as ScanPatternBase;
			scanPattern.ScanPatternChanged -= new EventHandler(pattern_ScanPatternChanged);
			OnPatternRemoved(this, new PatternEventArgs(scanPattern));
			OnPatternsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Replacing an item moves the change subscription from the old pattern to the new one and
		/// reports a removal followed by an addition.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			ScanPatternBase oldScanPattern = oldValue as ScanPatternBase;
			oldScanPattern.ScanPatternChanged -= new EventHandler(pattern_ScanPatternChanged);
			ScanPatternBase newScanPattern = newValue as ScanPatternBase;
			newScanPattern.ScanPatternChanged += new EventHandler(pattern_ScanPatternChanged);
			OnPatternRemoved(this, new PatternEventArgs(oldScanPattern));
			OnPatternAdded(this, new PatternEventArgs(newScanPattern));
			OnPatternsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// A value whose type does not derive from ScanPatternBase is rejected with
		/// ArgumentException before it enters the list.
		/// </summary>
		protected override void OnValidate(object value)
		{
			if (! this.TypeOfScanPatternBase.IsAssignableFrom(value.GetType()))
				throw new ArgumentException("value must be of a type derived from ScanPatternBase.");
			base.OnValidate(value);
		}

		protected void OnPatternsChanged(object sender, EventArgs e)
		{
			if (PatternsChanged != null) PatternsChanged(sender, e);
		}

		protected void OnPatternAdded(object sender, PatternEventArgs e)
		{
			if (PatternAdded != null) PatternAdded(sender, e);
		}

		protected void OnPatternRemoved(object sender, PatternEventArgs e)
		{
			if (PatternRemoved != null) PatternRemoved(sender, e);
		}

		protected void OnPatternsItemChanged(object sender, EventArgs e)
		{
			if (PatternsItemChanged != null) PatternsItemChanged(sender, e);
		}

		/// <summary>
		/// Relays a contained pattern's change; the sender is the pattern that changed.
		/// </summary>
		private void pattern_ScanPatternChanged(object sender, EventArgs e)
		{
			OnPatternsItemChanged(sender, e);
		}
	}
}
