/*
 * Holds one row of yielding results: an element id, a material id, and six result values, each
 * paired with the integer id of the load case it came from. Every settable property stores into
 * its private field and then calls NotifyPropertyChanged from BaseItem with its own name. The
 * read-only properties at the end add no storage; they return the same fields under the names
 * another reader uses.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the yielding evaluation output by worst load case
    /// </summary>
    public class YieldingEvaluationOutputByWorstLC : BaseItem
    {
        #region DATA MEMBERS

        /// <summary>
        /// Plain fields rather than registered data attributes, so each starts at 0 because the
        /// constructor sets nothing.
        /// </summary>
        int elementId;

        int materialId;
        double vonMisesStress;

        int vonMisesLoadCaseId;

        /// <summary>
        /// Each value field is followed by the id of the load case that produced it, and the pairs
        /// are read together.
        /// </summary>
        double ratio;
        int ratioLoadCaseId;

        double sigX;
        int sigXLoadCaseId;

        double sigY;
        int sigYLoadCaseId;

        double tau;
        int tauLoadCaseId;

        double yieldUF;
        int yieldUFLoadCaseId;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public YieldingEvaluationOutputByWorstLC()
        {
        }

        #endregion
        public int ElementId
        {
            get { return elementId; }
            // The string passed must match the property name exactly, or anything listening for
            // ElementId changes will not see them.
            set { elementId = value; this.NotifyPropertyChanged("ElementId"); }
        }

        public int MaterialId
        {
            get { return materialId; }
            set { materialId = value; this.NotifyPropertyChanged("MaterialId"); }
        }

        public double VonMisesStress
        {
            get { return vonMisesStress; }
            set { vonMisesStress = value; this.NotifyPropertyChanged("VonMisesStress"); }
        }

        public int VonMisesLoadCaseId
        {
            get { return vonMisesLoadCaseId; }
            set { vonMisesLoadCaseId = value;this.NotifyPropertyChanged("VonMisesLoadCaseId"); }
        }

        public double Ratio
        {
            get { return ratio; }
            set { ratio = value;this.NotifyPropertyChanged("Ratio"); }
        }

        public int RatioLoadCaseId
        {
            get { return ratioLoadCaseId; }
            set { ratioLoadCaseId = value; this.NotifyPropertyChanged("RatioLoadCaseId"); }
        }

        public double SigX
        {
            get { return sigX; }
            set { sigX = value; this.NotifyPropertyChanged("SigX"); }
        }

        public int SigXLoadCaseId
        {
            get { return sigXLoadCaseId; }
            set { sigXLoadCaseId = value;this.NotifyPropertyChanged("SigXLoadCaseId"); }
        }

        public double SigY
        {
            get { return sigY; }
            set { sigY = value;this.NotifyPropertyChanged("SigY"); }
        }

        public int SigYLoadCaseId
        {
            get { return sigYLoadCaseId; }
            set { sigYLoadCaseId = value; this.NotifyPropertyChanged("SigYLoadCaseId"); }
        }

        public double Tau
        {
            get { return tau; }
            set { tau = value;this.NotifyPropertyChanged("Tau"); }
        }

        public int TauLoadCaseId
        {
            get { return tauLoadCaseId; }
            set { tauLoadCaseId = value; this.NotifyPropertyChanged("TauLoadCaseId"); }
        }

        public double YieldUF
        {
            get { return yieldUF; }
            set { yieldUF = value;this.NotifyPropertyChanged("YieldUF"); }
        }

        public int YieldUFLoadCaseId
        {
            get { return yieldUFLoadCaseId; }
            set { yieldUFLoadCaseId = value;this.NotifyPropertyChanged("YieldUFLoadCaseId"); }
        }

        // The yielding screen's worst-load-case export reads the row under these names.
        public int ElementModelRefNo => ElementId;
        /// <summary>
        /// These aliases raise no notification of their own. Setting MaterialId notifies only
        /// "MaterialId", though MaterialType then returns the new value.
        /// </summary>
        public int MaterialType => MaterialId;
        public double VonMissesStress => VonMisesStress;
        public int LoadCaseForVonMisses => VonMisesLoadCaseId;
        /// <summary>
        /// NYSU reads Ratio and YSU reads YieldUF, two separate fields. Setting Ratio to 0.8 makes
        /// NYSU return 0.8 and leaves YSU as it was.
        /// </summary>
        public double NYSU => Ratio;
        public int LoadCaseForNYSU => RatioLoadCaseId;
        public double YSU => YieldUF;
        public int LoadCaseForYSU => YieldUFLoadCaseId;
        public double ElemStressX => SigX;
        public int LoadCaseForElemStressX => SigXLoadCaseId;
        public double ElemStressY => SigY;
        public int LoadCaseForElemStressY => SigYLoadCaseId;
        /// <summary>
        /// ElemStressXY reads Tau, while the X and Y aliases read SigX and SigY.
        /// </summary>
        public double ElemStressXY => Tau;
        public int LoadCaseForElemStressXY => TauLoadCaseId;
    }
}
