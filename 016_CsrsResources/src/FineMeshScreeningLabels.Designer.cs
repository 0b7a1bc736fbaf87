namespace Csrs.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FineMeshScreeningLabels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FineMeshScreeningLabels() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Csrs.Resources.FineMeshScreeningLabels", typeof(FineMeshScreeningLabels).Assembly);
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
        
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        internal static string AllowScrnFac {
            get {
                return ResourceManager.GetString("AllowScrnFac", resourceCulture);
            }
        }
        
        internal static string AlternateCondition {
            get {
                return ResourceManager.GetString("AlternateCondition", resourceCulture);
            }
        }

        internal static string ByNode {
            get {
                return ResourceManager.GetString("ByNode", resourceCulture);
            }
        }

        internal static string ByVector {
            get {
                return ResourceManager.GetString("ByVector", resourceCulture);
            }
        }

        internal static string CombinedFatigueDamage {
            get {
                return ResourceManager.GetString("CombinedFatigueDamage", resourceCulture);
            }
        }
        
        internal static string Dair {
            get {
                return ResourceManager.GetString("Dair", resourceCulture);
            }
        }
        
        internal static string Dcorr {
            get {
                return ResourceManager.GetString("Dcorr", resourceCulture);
            }
        }
        
        internal static string DefineXAxis {
            get {
                return ResourceManager.GetString("DefineXAxis", resourceCulture);
            }
        }
        
        internal static string DefineYAxis {
            get {
                return ResourceManager.GetString("DefineYAxis", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        internal static string DesignFatigueLife {
            get {
                return ResourceManager.GetString("DesignFatigueLife", resourceCulture);
            }
        }
        
        internal static string DetailedResults {
            get {
                return ResourceManager.GetString("DetailedResults", resourceCulture);
            }
        }
        
        internal static string DetailType {
            get {
                return ResourceManager.GetString("DetailType", resourceCulture);
            }
        }

        internal static string ElementID {
            get {
                return ResourceManager.GetString("ElementID", resourceCulture);
            }
        }

        internal static string ElementList {
            get {
                return ResourceManager.GetString("ElementList", resourceCulture);
            }
        }

        internal static string EvaluateScreeningCriteria {
            get {
                return ResourceManager.GetString("EvaluateScreeningCriteria", resourceCulture);
            }
        }
        
        internal static string ExportDetailedResults {
            get {
                return ResourceManager.GetString("ExportDetailedResults", resourceCulture);
            }
        }
        
        internal static string FatigueLife {
            get {
                return ResourceManager.GetString("FatigueLife", resourceCulture);
            }
        }

        internal static string Four {
            get {
                return ResourceManager.GetString("Four", resourceCulture);
            }
        }
        
        internal static string FullLoadCondition {
            get {
                return ResourceManager.GetString("FullLoadCondition", resourceCulture);
            }
        }
        
        internal static string HeavyBallastCondition {
            get {
                return ResourceManager.GetString("HeavyBallastCondition", resourceCulture);
            }
        }
        
        internal static string HeelLocation {
            get {
                return ResourceManager.GetString("HeelLocation", resourceCulture);
            }
        }
        
        internal static string Heightb1 {
            get {
                return ResourceManager.GetString("Heightb1", resourceCulture);
            }
        }
        
        internal static string Heightb2 {
            get {
                return ResourceManager.GetString("Heightb2", resourceCulture);
            }
        }
        
        internal static string HomogeneousCondition {
            get {
                return ResourceManager.GetString("HomogeneousCondition", resourceCulture);
            }
        }
        
        internal static string HotSpotDefinition {
            get {
                return ResourceManager.GetString("HotSpotDefinition", resourceCulture);
            }
        }

        internal static string HotSpotName {
            get {
                return ResourceManager.GetString("HotSpotName", resourceCulture);
            }
        }

        internal static string HotSpotNodeID {
            get {
                return ResourceManager.GetString("HotSpotNodeID", resourceCulture);
            }
        }

        internal static string KnuckleAngle {
            get {
                return ResourceManager.GetString("KnuckleAngle", resourceCulture);
            }
        }
        
        internal static string Lambdasc {
            get {
                return ResourceManager.GetString("Lambdasc", resourceCulture);
            }
        }
        
        internal static string Lambdascperm {
            get {
                return ResourceManager.GetString("Lambdascperm", resourceCulture);
            }
        }
        
        internal static string LegLengthRa {
            get {
                return ResourceManager.GetString("LegLengthRa", resourceCulture);
            }
        }
        
        internal static string LoadCaseDetails {
            get {
                return ResourceManager.GetString("LoadCaseDetails", resourceCulture);
            }
        }
        
        internal static string LoadCaseID {
            get {
                return ResourceManager.GetString("LoadCaseID", resourceCulture);
            }
        }
        
        internal static string LocalXDirection {
            get {
                return ResourceManager.GetString("LocalXDirection", resourceCulture);
            }
        }

        internal static string Mat {
            get {
                return ResourceManager.GetString("Mat", resourceCulture);
            }
        }
        
        internal static string MaterialFactor {
            get {
                return ResourceManager.GetString("MaterialFactor", resourceCulture);
            }
        }
        
        internal static string MaxScrFac {
            get {
                return ResourceManager.GetString("MaxScrFac", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string NodeID {
            get {
                return ResourceManager.GetString("NodeID", resourceCulture);
            }
        }

        internal static string NormalBallastCondition {
            get {
                return ResourceManager.GetString("NormalBallastCondition", resourceCulture);
            }
        }

        internal static string One {
            get {
                return ResourceManager.GetString("One", resourceCulture);
            }
        }
        
        internal static string OpeningDefinition {
            get {
                return ResourceManager.GetString("OpeningDefinition", resourceCulture);
            }
        }
        
        internal static string OpeningHeighth0 {
            get {
                return ResourceManager.GetString("OpeningHeighth0", resourceCulture);
            }
        }
        
        internal static string OpeningLengthl0 {
            get {
                return ResourceManager.GetString("OpeningLengthl0", resourceCulture);
            }
        }
        
        internal static string OpeningPanel {
            get {
                return ResourceManager.GetString("OpeningPanel", resourceCulture);
            }
        }
        
        internal static string OpeningRadiusr {
            get {
                return ResourceManager.GetString("OpeningRadiusr", resourceCulture);
            }
        }
        
        internal static string PickElements {
            get {
                return ResourceManager.GetString("PickElements", resourceCulture);
            }
        }
        
        internal static string PickNode {
            get {
                return ResourceManager.GetString("PickNode", resourceCulture);
            }
        }
        
        internal static string PlateAngle {
            get {
                return ResourceManager.GetString("PlateAngle", resourceCulture);
            }
        }
        
        internal static string PlateElemID {
            get {
                return ResourceManager.GetString("PlateElemID", resourceCulture);
            }
        }
        
        internal static string PostWeldTreatment {
            get {
                return ResourceManager.GetString("PostWeldTreatment", resourceCulture);
            }
        }

        internal static string RefCoordinateSys {
            get {
                return ResourceManager.GetString("RefCoordinateSys", resourceCulture);
            }
        }

        internal static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }

        internal static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }

        internal static string RunScreeningCheck {
            get {
                return ResourceManager.GetString("RunScreeningCheck", resourceCulture);
            }
        }

        internal static string ScreeningInput {
            get {
                return ResourceManager.GetString("ScreeningInput", resourceCulture);
            }
        }

        internal static string ScreeningResults {
            get {
                return ResourceManager.GetString("ScreeningResults", resourceCulture);
            }
        }

        internal static string ScrnFac {
            get {
                return ResourceManager.GetString("ScrnFac", resourceCulture);
            }
        }
        
        internal static string ScrnFactor {
            get {
                return ResourceManager.GetString("ScrnFactor", resourceCulture);
            }
        }

        internal static string SigmaCM {
            get {
                return ResourceManager.GetString("SigmaCM", resourceCulture);
            }
        }
        
        internal static string SigmaFM {
            get {
                return ResourceManager.GetString("SigmaFM", resourceCulture);
            }
        }
        
        internal static string SigmaVM {
            get {
                return ResourceManager.GetString("SigmaVM", resourceCulture);
            }
        }

        internal static string SigmaX {
            get {
                return ResourceManager.GetString("SigmaX", resourceCulture);
            }
        }

        internal static string SigmaY {
            get {
                return ResourceManager.GetString("SigmaY", resourceCulture);
            }
        }
        
        internal static string StiffenerElemID {
            get {
                return ResourceManager.GetString("StiffenerElemID", resourceCulture);
            }
        }
        
        internal static string StressConcentration {
            get {
                return ResourceManager.GetString("StressConcentration", resourceCulture);
            }
        }
        
        internal static string StructureDefinition {
            get {
                return ResourceManager.GetString("StructureDefinition", resourceCulture);
            }
        }
        
        internal static string StructureDetailType {
            get {
                return ResourceManager.GetString("StructureDetailType", resourceCulture);
            }
        }
        
        internal static string t1n50 {
            get {
                return ResourceManager.GetString("t1n50", resourceCulture);
            }
        }
        
        internal static string t2n50 {
            get {
                return ResourceManager.GetString("t2n50", resourceCulture);
            }
        }
        
        internal static string TauXY {
            get {
                return ResourceManager.GetString("TauXY", resourceCulture);
            }
        }
        
        internal static string TDF {
            get {
                return ResourceManager.GetString("TDF", resourceCulture);
            }
        }
        
        internal static string TF {
            get {
                return ResourceManager.GetString("TF", resourceCulture);
            }
        }
        
        internal static string Three {
            get {
                return ResourceManager.GetString("Three", resourceCulture);
            }
        }

        internal static string TotalFatigueDamage {
            get {
                return ResourceManager.GetString("TotalFatigueDamage", resourceCulture);
            }
        }
        
        internal static string Two {
            get {
                return ResourceManager.GetString("Two", resourceCulture);
            }
        }

        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        internal static string Vector {
            get {
                return ResourceManager.GetString("Vector", resourceCulture);
            }
        }
        
        internal static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
        
        internal static string WebHeighth {
            get {
                return ResourceManager.GetString("WebHeighth", resourceCulture);
            }
        }
        
        internal static string WeldDetails {
            get {
                return ResourceManager.GetString("WeldDetails", resourceCulture);
            }
        }
        
        internal static string WeldLegLength {
            get {
                return ResourceManager.GetString("WeldLegLength", resourceCulture);
            }
        }

        internal static string WorstLC {
            get {
                return ResourceManager.GetString("WorstLC", resourceCulture);
            }
        }
        
        internal static string WorstScrnFac {
            get {
                return ResourceManager.GetString("WorstScrnFac", resourceCulture);
            }
        }
    }
}
