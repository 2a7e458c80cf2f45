namespace VelmeTro.Framework.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CalibrationModelStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CalibrationModelStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelmeTro.Framework.Resources.CalibrationModelStrings", typeof(CalibrationModelStrings).Assembly);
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
        internal static string centimetersAbbrev {
            get {
                return ResourceManager.GetString("centimetersAbbrev", resourceCulture);
            }
        }
        internal static string inchesAbbrev {
            get {
                return ResourceManager.GetString("inchesAbbrev", resourceCulture);
            }
        }
        internal static string kilometersAbbrev {
            get {
                return ResourceManager.GetString("kilometersAbbrev", resourceCulture);
            }
        }
        internal static string metersAbbrev {
            get {
                return ResourceManager.GetString("metersAbbrev", resourceCulture);
            }
        }
        internal static string micronsAbbrev {
            get {
                return ResourceManager.GetString("micronsAbbrev", resourceCulture);
            }
        }
        internal static string millimetersAbbrev {
            get {
                return ResourceManager.GetString("millimetersAbbrev", resourceCulture);
            }
        }
        internal static string milsAbbrev {
            get {
                return ResourceManager.GetString("milsAbbrev", resourceCulture);
            }
        }
        internal static string nanometersAbbrev {
            get {
                return ResourceManager.GetString("nanometersAbbrev", resourceCulture);
            }
        }
        internal static string pixelsAbbrev {
            get {
                return ResourceManager.GetString("pixelsAbbrev", resourceCulture);
            }
        }
        internal static string theIDForLanguageString {
            get {
                return ResourceManager.GetString("theIDForLanguageString", resourceCulture);
            }
        }
    }
}
