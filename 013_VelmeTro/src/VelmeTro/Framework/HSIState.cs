namespace VelmeTro.Framework
{
    /// <summary>
    /// holds the current hue/saturation/intensity state of the processing controls.
    /// </summary>
    class HSIState
    {
        public int Hue { get; set; }

        public int Saturation { get; set; }

        public int Intensity { get; set; }

        public void Update(int hue, int saturation, int intensity)
        {
            Hue = hue;
            Saturation = saturation;
            Intensity = intensity;
        }
    }
}
