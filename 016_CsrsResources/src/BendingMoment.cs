/*
 * Serves the bending moment screens' strings as static properties, each looking up its own key
 * through one ResourceManager that is built on first use and then shared by every property;
 * lookups follow the thread's current UI culture.
 */
namespace Csrs.Resources {
    /// <summary>
    ///   Strings of the bending moment screens, read from BendingMoment.resx.
    /// </summary>
    public class BendingMoment {
        
        /// <summary>
        /// Stays null until ResourceManager is first read, and every property goes through that
        /// getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Internal, so code outside this assembly reaches the strings only through the static
        /// members.
        /// </summary>
        internal BendingMoment() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager on the first read only; later reads reuse the stored one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Csrs.Resources.BendingMoment", typeof(BendingMoment).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static string Msw_f_hog {
            get {
                // GetString returns null when the key has no entry in the current culture or its
                // fallbacks.
                return ResourceManager.GetString("Msw_f_hog");
            }
        }
        
        public static string Msw_f_sag {
            get {
                return ResourceManager.GetString("Msw_f_sag");
            }
        }
        
        public static string Msw_hogMsg {
            get {
                return ResourceManager.GetString("Msw_hogMsg");
            }
        }
        
        public static string Msw_p_hogMsg {
            get {
                return ResourceManager.GetString("Msw_p_hogMsg");
            }
        }
        
        public static string Msw_p_sagMsg {
            get {
                return ResourceManager.GetString("Msw_p_sagMsg");
            }
        }
        
        public static string Msw_sagMsg {
            get {
                return ResourceManager.GetString("Msw_sagMsg");
            }
        }
    }
}
