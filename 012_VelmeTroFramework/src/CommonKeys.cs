namespace VelmeTro.Framework
{
    /// <summary>
    /// Class collecting keys used to store various metadata in the LAS archive object model.
    /// </summary>
    public class CommonKeys
    {
        /// <summary>
        /// Key used to store the type of a group.
        /// </summary>
        public const string GroupType = "GroupType";
        /// <summary>
        /// Used for normal groups.
        /// </summary>
        public const string General = "General";
        /// <summary>
        /// Key used to store the group information of an archive group.
        /// </summary>
        public const string GroupInfo = "GroupInfo";
        /// <summary>
        /// Key to store the unmodified image
        /// </summary>
        public const string LasImage = "Core.LasImage";
        /// <summary>
        /// Group type used by multi-focus acqs, value is expected to contains an instance of <see cref="MultiFocusStackInfo"/>
        /// </summary>
        public const string MultiFocusGroup = "MultiFocus";
        /// <summary>
        /// id for multi-focus info in metadata
        /// </summary>
        public const string MultiFocusStackInfo = "ZStackInfo";
        /// <summary>
        /// Group type used by multi-step acq., value is expected to contains an instance of <see cref="MultiStepMosaicInfo"/>
        /// </summary>
        public const string MultiStepGroup = "MultiStep";
        /// <summary>
        /// id for multistep info in metadata
        /// </summary>
        public const string MultiStepMosaicInfo = "MosaicInfo";
        /// <summary>
        /// Key used to store the calibration of images.
        /// </summary>
        public const string Calibration = "Calibration";
        /// <summary>
        /// Key for storing the acquisition task data
        /// </summary>
        public const string SequencerTaskData = "SequencerTaskData";
        /// <summary>
        /// string to store thumbnails.
        /// </summary>
        public const string Thumbnail = "Thumbnail";
        /// <summary>
        /// Group type used for image overlays.
        /// </summary>
        public const string ImageOverlayGroup = "OverlayConfig";
        /// <summary>
        /// Key used to store the overlay type
        /// </summary>
        public const string ImageOverlay = "Overlay";
        /// <summary>
        /// Key used to store the overlay analysis result
        /// </summary>
        public const string ImageOverlayResult = "OverlayResult";
        /// <summary>
        /// Key for compensation data of the single images.
        /// </summary>
        public const string ImageOverlayComp = "OverlayComp";
    }
}
