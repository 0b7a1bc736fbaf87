namespace Csrs.Resources {
    public partial class LoadCaseControl {
        
        /// <summary>
        ///   Base name of this resource set, for callers that pass it as a resource namespace.
        /// </summary>
        public const string NAMESPACE = "Csrs.Resources.LoadCaseControl";
        
        /// <summary>
        ///   The same resource set, for callers that reach it as LoadCaseControl.Resource.
        /// </summary>
        public static class Resource {
            
            public static global::System.Resources.ResourceManager ResourceManager {
                get {
                    return LoadCaseControl.ResourceManager;
                }
            }
            
            public static string DraughtFEM {
                get {
                    return LoadCaseControl.DraughtFEM;
                }
            }
            
            public static string DraughtLM {
                get {
                    return LoadCaseControl.DraughtLM;
                }
            }
            
            public static string LoadPattern {
                get {
                    return LoadCaseControl.LoadPattern;
                }
            }
        }
    }
}
