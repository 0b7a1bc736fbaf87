namespace Csrs.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class HullGirgerTarget {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HullGirgerTarget() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Csrs.Resources.HullGirgerTarget", typeof(HullGirgerTarget).Assembly);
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
        
        internal static string Adj_Condition {
            get {
                return ResourceManager.GetString("Adj_Condition", resourceCulture);
            }
        }
        
        internal static string Hbm_Target {
            get {
                return ResourceManager.GetString("Hbm_Target", resourceCulture);
            }
        }
        
        internal static string Tm_Target {
            get {
                return ResourceManager.GetString("Tm_Target", resourceCulture);
            }
        }
        
        internal static string Tm_TargetLocation {
            get {
                return ResourceManager.GetString("Tm_TargetLocation", resourceCulture);
            }
        }
        
        internal static string Vbm_Target {
            get {
                return ResourceManager.GetString("Vbm_Target", resourceCulture);
            }
        }
        
        internal static string Vsf_TargetAft {
            get {
                return ResourceManager.GetString("Vsf_TargetAft", resourceCulture);
            }
        }
        
        internal static string Vsf_TargetFwd {
            get {
                return ResourceManager.GetString("Vsf_TargetFwd", resourceCulture);
            }
        }
    }
}
