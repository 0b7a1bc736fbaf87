namespace Csrs.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FatigueAssessmentLabels {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FatigueAssessmentLabels() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Csrs.Resources.FatigueAssessmentLabels", typeof(FatigueAssessmentLabels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string FatigueAssessNav {
            get {
                return ResourceManager.GetString("FatigueAssessNav", resourceCulture);
            }
        }
        
        internal static string FatigueLife {
            get {
                return ResourceManager.GetString("FatigueLife", resourceCulture);
            }
        }
        
        internal static string FHsRange {
            get {
                return ResourceManager.GetString("FHsRange", resourceCulture);
            }
        }
        
        internal static string LsRange {
            get {
                return ResourceManager.GetString("LsRange", resourceCulture);
            }
        }
        
        internal static string NoteWebFlangeBktToe {
            get {
                return ResourceManager.GetString("NoteWebFlangeBktToe", resourceCulture);
            }
        }
        
        internal static string PHsRange1 {
            get {
                return ResourceManager.GetString("PHsRange1", resourceCulture);
            }
        }
        
        internal static string PHsRange2 {
            get {
                return ResourceManager.GetString("PHsRange2", resourceCulture);
            }
        }
        
        internal static string ThicknessBktToetn50 {
            get {
                return ResourceManager.GetString("ThicknessBktToetn50", resourceCulture);
            }
        }
        
        internal static string ToeDistancedleg1Side {
            get {
                return ResourceManager.GetString("ToeDistancedleg1Side", resourceCulture);
            }
        }
        
        internal static string ToeDistancedleg2Side {
            get {
                return ResourceManager.GetString("ToeDistancedleg2Side", resourceCulture);
            }
        }
        
        internal static string WeldJointCategoryLeg1Side {
            get {
                return ResourceManager.GetString("WeldJointCategoryLeg1Side", resourceCulture);
            }
        }
        
        internal static string WeldJointCategoryLeg2Side {
            get {
                return ResourceManager.GetString("WeldJointCategoryLeg2Side", resourceCulture);
            }
        }
        
        internal static string XshiftThicknesst3n50 {
            get {
                return ResourceManager.GetString("XshiftThicknesst3n50", resourceCulture);
            }
        }
        
        internal static string XshiftXwt {
            get {
                return ResourceManager.GetString("XshiftXwt", resourceCulture);
            }
        }
        
        internal static string YieldStressReH {
            get {
                return ResourceManager.GetString("YieldStressReH", resourceCulture);
            }
        }
    }
}
