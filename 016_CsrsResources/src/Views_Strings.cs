/*
 * Exposes the views' localized message strings through one lazily created ResourceManager, which
 * each string property queries by its resource key.
 */
namespace Csrs.Resources {
    /// <summary>
    ///   Message strings of the views, read from Views_Strings.resx.
    /// </summary>
    public class Views_Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Views_Strings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built on first access from this assembly's embedded resources, then reused for
                // every later lookup.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Csrs.Resources.Views_Strings", typeof(Views_Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static string FEModel_Message_NotEnoughMemory {
            get {
                // Looks up the key for the current UI culture; GetString returns null if the key
                // is absent.
                return ResourceManager.GetString("FEModel_Message_NotEnoughMemory");
            }
        }
    }
}
