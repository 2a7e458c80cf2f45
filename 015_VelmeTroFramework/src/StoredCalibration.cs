/*
 * Holds one saved calibration record: its unit and calibration value, a correction factor, who
 * created it and when, and the microscope, camera, magnification and capture format it belongs to.
 * Every property is a plain getter and setter over a private field, with no validation or derived
 * values. The class acts as a serializable data container.
 */
using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// [Serializable] lets field-based formatters persist the private fields, so renaming or
    /// retyping a field changes the stored form.
    /// </summary>
    [Serializable]
    public class StoredCalibration
    {
        public StoredCalibration() { }
        public UnitStrings Units 
        {
            get { return units; }
            set { units = value; }
        }
        public double CalibrationValue
        {
            get { return calibrationValue; }
            set { calibrationValue = value; }
        }
        public double CorrectionFactor
        {
            get { return correctionFactor; }
            set { correctionFactor = value; }
        }
        public string ConfigurationName
        {
            get { return configurationName; }
            set { configurationName = value; }
        }
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; }
        }
        public DateTime TimeCreated
        {
            get { return timeCreated; }
            set { timeCreated = value; }
        }
        public DateTime TimeModified
        {
            get { return timeModified; }
            set { timeModified = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string MicroscopeName
        {
            get { return microscopeName; }
            set { microscopeName = value; }
        }
        public string MicroscopeSerialNumber
        {
            get { return microscopeSerialNumber; }
            set { microscopeSerialNumber = value; }
        }
        public string CameraName
        {
            get { return cameraName; }
            set { cameraName = value; }
        }
        public string CameraSerialNumber
        {
            get { return cameraSerialNumber; }
            set { cameraSerialNumber = value; }
        }
        public string CameraPixelSize
        {
            get { return cameraPixelSize; }
            set { cameraPixelSize = value; }
        }
        public double TotalMicroscopeMagnificationUsed
        {
            get { return totalMicroscopeMagnificationUsed; }
            set { totalMicroscopeMagnificationUsed = value; }
        }
        public int CaptureFormat
        {
            get { return captureFormat; }
            set { captureFormat = value; }
        }
        /// <summary>
        /// Defaults for a new record: microns, with a calibration value and correction factor of
        /// 1.0.
        /// </summary>
        private UnitStrings units = UnitStrings.Microns;
        private double calibrationValue = 1.0;
        private double correctionFactor = 1.0;
        private string configurationName;
        /// <summary>
        /// Evaluated at construction, so a new record carries the current OS user name and local
        /// time; the setters replace them, and no setter updates TimeModified automatically.
        /// </summary>
        private string createdBy = System.Environment.UserName;
        private DateTime timeCreated = DateTime.Now;
        private DateTime timeModified = DateTime.Now;
        private string description;
        private string microscopeName;
        private string microscopeSerialNumber;
        private string cameraName;
        private string cameraSerialNumber;
        private string cameraPixelSize;
        private double totalMicroscopeMagnificationUsed;
        /// <summary>
        /// Stored as a plain int; nothing here restricts its range.
        /// </summary>
        private int captureFormat;
    }
}
