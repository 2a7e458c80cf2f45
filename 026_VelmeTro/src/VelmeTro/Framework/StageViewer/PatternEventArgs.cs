/*
 * Carries the scan pattern that ScanPatternsCollection has just added or removed to its
 * PatternAdded and PatternRemoved handlers.
 */
using System;

namespace VelmeTro.Framework.StageViewer
{
	public class PatternEventArgs : EventArgs
	{
		private ScanPatternBase _pattern;

		public PatternEventArgs(ScanPatternBase pattern)
		{
			this._pattern = pattern;
		}

		public ScanPatternBase Pattern { get { return this._pattern; } }
	}
}
