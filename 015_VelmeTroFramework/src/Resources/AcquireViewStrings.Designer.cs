namespace VelmeTro.Framework.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AcquireViewStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AcquireViewStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", typeof(AcquireViewStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string actionButtonText {
            get {
                return ResourceManager.GetString("actionButtonText", resourceCulture);
            }
        }
        internal static string AutoExp {
            get {
                return ResourceManager.GetString("AutoExp", resourceCulture);
            }
        }
        internal static string autoUpdateCalib {
            get {
                return ResourceManager.GetString("autoUpdateCalib", resourceCulture);
            }
        }
        internal static string AutoWhite {
            get {
                return ResourceManager.GetString("AutoWhite", resourceCulture);
            }
        }
        internal static string brightness {
            get {
                return ResourceManager.GetString("brightness", resourceCulture);
            }
        }
        internal static string Calib {
            get {
                return ResourceManager.GetString("Calib", resourceCulture);
            }
        }
        internal static string calibConfigExists {
            get {
                return ResourceManager.GetString("calibConfigExists", resourceCulture);
            }
        }
        internal static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        internal static string ColourBalanceROIMenuText {
            get {
                return ResourceManager.GetString("ColourBalanceROIMenuText", resourceCulture);
            }
        }
        internal static string ConfirmDeleteConfiguration {
            get {
                return ResourceManager.GetString("ConfirmDeleteConfiguration", resourceCulture);
            }
        }
        internal static string ConfirmDeleteShading {
            get {
                return ResourceManager.GetString("ConfirmDeleteShading", resourceCulture);
            }
        }
        internal static string ContinuousWhiteBalanceTooltip {
            get {
                return ResourceManager.GetString("ContinuousWhiteBalanceTooltip", resourceCulture);
            }
        }
        internal static string CreateConfiguration {
            get {
                return ResourceManager.GetString("CreateConfiguration", resourceCulture);
            }
        }
        internal static string CreateShading {
            get {
                return ResourceManager.GetString("CreateShading", resourceCulture);
            }
        }
        internal static string CreateShadingCorrectionFailedMsg {
            get {
                return ResourceManager.GetString("CreateShadingCorrectionFailedMsg", resourceCulture);
            }
        }
        internal static string CreateShadingCorrectionFailedTitle {
            get {
                return ResourceManager.GetString("CreateShadingCorrectionFailedTitle", resourceCulture);
            }
        }
        internal static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        internal static string DefBrightFieldLight {
            get {
                return ResourceManager.GetString("DefBrightFieldLight", resourceCulture);
            }
        }
        internal static string DefDarkFieldLight {
            get {
                return ResourceManager.GetString("DefDarkFieldLight", resourceCulture);
            }
        }
        internal static string DefIncidentLight {
            get {
                return ResourceManager.GetString("DefIncidentLight", resourceCulture);
            }
        }
        internal static string DefTransmittedLight {
            get {
                return ResourceManager.GetString("DefTransmittedLight", resourceCulture);
            }
        }
        internal static string delete {
            get {
                return ResourceManager.GetString("delete", resourceCulture);
            }
        }
        internal static string DeleteCurrent {
            get {
                return ResourceManager.GetString("DeleteCurrent", resourceCulture);
            }
        }
        internal static string DeleteShadingCorrectionFailedMsg {
            get {
                return ResourceManager.GetString("DeleteShadingCorrectionFailedMsg", resourceCulture);
            }
        }
        internal static string DeleteShadingCorrectionFailedTitle {
            get {
                return ResourceManager.GetString("DeleteShadingCorrectionFailedTitle", resourceCulture);
            }
        }
        internal static string exposure {
            get {
                return ResourceManager.GetString("exposure", resourceCulture);
            }
        }
        internal static string exposureAdjust {
            get {
                return ResourceManager.GetString("exposureAdjust", resourceCulture);
            }
        }
        internal static string FocusROIMenuText {
            get {
                return ResourceManager.GetString("FocusROIMenuText", resourceCulture);
            }
        }
        internal static string gain {
            get {
                return ResourceManager.GetString("gain", resourceCulture);
            }
        }
        internal static string gamma {
            get {
                return ResourceManager.GetString("gamma", resourceCulture);
            }
        }
        internal static string imageControls {
            get {
                return ResourceManager.GetString("imageControls", resourceCulture);
            }
        }
        internal static string imageSize {
            get {
                return ResourceManager.GetString("imageSize", resourceCulture);
            }
        }
        internal static string largeEnd {
            get {
                return ResourceManager.GetString("largeEnd", resourceCulture);
            }
        }
        internal static string LEDOptimisedWhileBalanceTooltip {
            get {
                return ResourceManager.GetString("LEDOptimisedWhileBalanceTooltip", resourceCulture);
            }
        }
        internal static string LoadConfigurationFailedMsg {
            get {
                return ResourceManager.GetString("LoadConfigurationFailedMsg", resourceCulture);
            }
        }
        internal static string LoadConfigurationFailedTitle {
            get {
                return ResourceManager.GetString("LoadConfigurationFailedTitle", resourceCulture);
            }
        }
        internal static string LoadShadingCorrectionFailedMsg {
            get {
                return ResourceManager.GetString("LoadShadingCorrectionFailedMsg", resourceCulture);
            }
        }
        internal static string LoadShadingCorrectionFailedTitle {
            get {
                return ResourceManager.GetString("LoadShadingCorrectionFailedTitle", resourceCulture);
            }
        }
        internal static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }
        internal static string mediumEnd {
            get {
                return ResourceManager.GetString("mediumEnd", resourceCulture);
            }
        }
        internal static string noCalib {
            get {
                return ResourceManager.GetString("noCalib", resourceCulture);
            }
        }
        internal static string noEnd {
            get {
                return ResourceManager.GetString("noEnd", resourceCulture);
            }
        }
        internal static string none {
            get {
                return ResourceManager.GetString("none", resourceCulture);
            }
        }
        internal static string OneShotRoiWhiteBalanceTooltip {
            get {
                return ResourceManager.GetString("OneShotRoiWhiteBalanceTooltip", resourceCulture);
            }
        }
        internal static string OneShotWhiteBalanceTooltip {
            get {
                return ResourceManager.GetString("OneShotWhiteBalanceTooltip", resourceCulture);
            }
        }
        internal static string overwrite {
            get {
                return ResourceManager.GetString("overwrite", resourceCulture);
            }
        }
        internal static string resetWhiteBalance {
            get {
                return ResourceManager.GetString("resetWhiteBalance", resourceCulture);
            }
        }
        internal static string RestoreDefault {
            get {
                return ResourceManager.GetString("RestoreDefault", resourceCulture);
            }
        }
        internal static string ROIMenuText {
            get {
                return ResourceManager.GetString("ROIMenuText", resourceCulture);
            }
        }
        internal static string saturation {
            get {
                return ResourceManager.GetString("saturation", resourceCulture);
            }
        }
        internal static string SaveCurrent {
            get {
                return ResourceManager.GetString("SaveCurrent", resourceCulture);
            }
        }
        internal static string ShadingFileExistsCaption {
            get {
                return ResourceManager.GetString("ShadingFileExistsCaption", resourceCulture);
            }
        }
        internal static string ShadingFileExistsMsg {
            get {
                return ResourceManager.GetString("ShadingFileExistsMsg", resourceCulture);
            }
        }
        internal static string ShadingFileNotFoundMsg {
            get {
                return ResourceManager.GetString("ShadingFileNotFoundMsg", resourceCulture);
            }
        }
        internal static string sharpenHard {
            get {
                return ResourceManager.GetString("sharpenHard", resourceCulture);
            }
        }
        internal static string sharpenLow {
            get {
                return ResourceManager.GetString("sharpenLow", resourceCulture);
            }
        }
        internal static string sharpenMedium {
            get {
                return ResourceManager.GetString("sharpenMedium", resourceCulture);
            }
        }
        internal static string sharpenOff {
            get {
                return ResourceManager.GetString("sharpenOff", resourceCulture);
            }
        }
        internal static string sharpenOn {
            get {
                return ResourceManager.GetString("sharpenOn", resourceCulture);
            }
        }
        internal static string sharpenRobust {
            get {
                return ResourceManager.GetString("sharpenRobust", resourceCulture);
            }
        }
        internal static string ShowSettingsUI {
            get {
                return ResourceManager.GetString("ShowSettingsUI", resourceCulture);
            }
        }
        internal static string size {
            get {
                return ResourceManager.GetString("size", resourceCulture);
            }
        }
        internal static string smallEnd {
            get {
                return ResourceManager.GetString("smallEnd", resourceCulture);
            }
        }
        internal static string SpotExposureROIMenuText {
            get {
                return ResourceManager.GetString("SpotExposureROIMenuText", resourceCulture);
            }
        }
        internal static string whiteBalanceError {
            get {
                return ResourceManager.GetString("whiteBalanceError", resourceCulture);
            }
        }
        internal static string whiteBalanceErrorTitle {
            get {
                return ResourceManager.GetString("whiteBalanceErrorTitle", resourceCulture);
            }
        }
        internal static string WhiteBalanceROIMenuText {
            get {
                return ResourceManager.GetString("WhiteBalanceROIMenuText", resourceCulture);
            }
        }
        internal static string ZoomFocusROIMenuText {
            get {
                return ResourceManager.GetString("ZoomFocusROIMenuText", resourceCulture);
            }
        }
    }
}
