/*
 * Generic base for annotations that wraps a drawable graphic of a fixed type and exposes it
 * through IAnnotation. The interface's line thickness and colour map onto protected virtual
 * auto-properties that subclasses may override, while label text and length are forwarded to the
 * graphic. The graphic is required by the constructor and cannot be replaced afterwards.
 */
using System;
using System.Drawing;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.LiveAnnotation
{
    public abstract class Annotation<TGraphic> : IAnnotation
        where TGraphic : class, IDrawable
    {
        public TGraphic Graphic { get; private set; }
        IDrawable IAnnotation.Graphic { get { return Graphic; } }

        float IAnnotation.LineThickness
        {
            get { return LineThickness; }
            set { LineThickness = value; }
        }

        Color IAnnotation.LineColour
        {
            get { return LineColour; }
            set { LineColour = value; }
        }

        void IAnnotation.SetLabelText(string text)
        {
            var graphic = Graphic;
            graphic.SetLabelText(text);
        }

        double IAnnotation.Length
        {
            get
            {
                var graphic = Graphic;
                return graphic.Length;
            }
        }

        protected Annotation(TGraphic graphic)
        {
            if (graphic == null)
            {
                throw new ArgumentNullException("graphic");
            }

            this.Graphic = graphic;
        }

        protected virtual float LineThickness { get; set; }

        protected virtual Color LineColour { get; set; }
    }
}
