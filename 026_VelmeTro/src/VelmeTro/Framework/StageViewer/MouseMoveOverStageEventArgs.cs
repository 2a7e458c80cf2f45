using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework.StageViewer
{
    /// <summary>
    /// Event data for a mouse move over the stage: the stage position under the cursor (microns)
    /// and the mouse event it came from.
    /// </summary>
    public class MouseMoveOverStageEventArgs : EventArgs
    {
        private readonly PointF _stagePosition;
        private readonly MouseEventArgs _mouseEventArgs;

        public MouseMoveOverStageEventArgs(PointF stagePosition, MouseEventArgs mouseEventArgs)
        {
            _stagePosition = stagePosition;
            _mouseEventArgs = mouseEventArgs;
        }

        public PointF StagePosition
        {
            get { return _stagePosition; }
        }

        public MouseEventArgs MouseEventArgs
        {
            get { return _mouseEventArgs; }
        }
    }
}
