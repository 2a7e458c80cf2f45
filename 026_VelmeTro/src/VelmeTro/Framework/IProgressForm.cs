/*
 * Contract for a progress window that callers update, step and hide, and that reports a user stop
 * through StopProgress.
 */
using System;
namespace VelmeTro.Framework
{
	public interface IProgressForm
	{
		String LabelText { get; set; }
		String TitleText { get; set; }
		int ProgressValue { get; set; }
        void PerformStep();
        void RefreshProgressForm(string titleText, string labelText, int min, int max);
        void CancelProgress();
		event EventHandler StopProgress;
	}
}
