/*
 * Event data carrying an integer annotation handle, fixed when it is constructed.
 */
using System;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
  internal class AnnotationEventArgs : EventArgs
  {
    public AnnotationEventArgs(int hAnnotation)
    {
      Annotation = hAnnotation;
    }

    public int Annotation { get; private set; }
  }
}
