namespace Csrs.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BowImpact {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BowImpact() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Csrs.Resources.BowImpact", typeof(BowImpact).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BodyPlan_Graphics {
            get {
                return ResourceManager.GetString("BodyPlan_Graphics", resourceCulture);
            }
        }
        
        internal static string Bodyplan_XAxis {
            get {
                return ResourceManager.GetString("Bodyplan_XAxis", resourceCulture);
            }
        }
        
        internal static string BodyPlan_YAxis {
            get {
                return ResourceManager.GetString("BodyPlan_YAxis", resourceCulture);
            }
        }
        
        internal static string BowImpact_Header {
            get {
                return ResourceManager.GetString("BowImpact_Header", resourceCulture);
            }
        }
        
        internal static string FR_Legned {
            get {
                return ResourceManager.GetString("FR_Legned", resourceCulture);
            }
        }
        
        internal static string FrameNo {
            get {
                return ResourceManager.GetString("FrameNo", resourceCulture);
            }
        }
        
        internal static string HalfBreadth {
            get {
                return ResourceManager.GetString("HalfBreadth", resourceCulture);
            }
        }
        
        internal static string WaterLine {
            get {
                return ResourceManager.GetString("WaterLine", resourceCulture);
            }
        }
        
        internal static string WaterLine_Graphics {
            get {
                return ResourceManager.GetString("WaterLine_Graphics", resourceCulture);
            }
        }
        
        internal static string WL_Legend {
            get {
                return ResourceManager.GetString("WL_Legend", resourceCulture);
            }
        }
        
        internal static string WL_XAxis {
            get {
                return ResourceManager.GetString("WL_XAxis", resourceCulture);
            }
        }
        
        internal static string WL_YAxis {
            get {
                return ResourceManager.GetString("WL_YAxis", resourceCulture);
            }
        }
    }
}
