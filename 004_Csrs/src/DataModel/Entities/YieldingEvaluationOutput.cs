/*
 * One result row of a yielding evaluation: the element and load case, the material, the stresses,
 * the permissible stress, the yield utilisation factor and its ratio. Each setter stores its value
 * and raises a change with the property's own name. The read-only names at the end return the same
 * values for the export.
 */
using Csrs.Common.Base;
using System.ComponentModel;using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    public class YieldingEvaluationOutput : BaseItem
    {
        /// <summary>
        /// Fields that back the notifying properties below. None of them is checked when it is set.
        /// </summary>
        private int elementId;
        private int loadCaseId;
        private int materialId;
        private string materialType;
        private double shearStressCorr;
        private double stressX;
        private double stressY;
        private double shearStress;
        private double vonMisesStress;
        private double permissible;
        private double yielduf;
        private double ratio;
        /// <summary>
        /// Notify runs on every set, even when the value does not change.
        /// </summary>
        public int ElementId
        {
            get { return elementId; }
            set
            {
                elementId = value;
                Notify("ElementId");
            }
        }
        public int LoadCaseId
        {
            get { return loadCaseId; }
            set
            {
                loadCaseId = value;
                Notify("LoadCaseId");
            }
        }

        public int MaterialId
        {
            get { return materialId; }
            set
            {
                materialId = value;
                Notify("MaterialId");
            }
        }

        public string MaterialType
        {
            get { return materialType; }
            set
            {
                materialType = value;
                Notify("MaterialType");
            }
        }

        /// <summary>
        /// Raises "ShearStressCorrectionFactor", the property's name, not the name of the
        /// shearStressCorr field.
        /// </summary>
        public double ShearStressCorrectionFactor
        {
            get { return shearStressCorr; }
            set
            {
                shearStressCorr = value;
                Notify("ShearStressCorrectionFactor");
            }
        }

        public double StressX
        {
            get { return stressX; }
            set
            {
                stressX = value;
                Notify("StressX");
            }
        }

        public double StressY
        {
            get { return stressY; }
            set
            {
                stressY = value;
                Notify("StressY");
            }
        }

        public double ShearStress
        {
            get { return shearStress; }
            set
            {
                shearStress = value;
                Notify("ShearStress");
            }
        }

        public double VonMisesStress
        {
            get { return vonMisesStress; }
            set
            {
                vonMisesStress = value;
                Notify("VonMisesStress");
            }
        }

        public double Permissible
        {
            get { return permissible; }
            set
            {
                permissible = value;
                Notify("Permissible");
            }
        }

        /// <summary>
        /// The string passed to Notify has to match the property's spelling exactly, or views bound
        /// to the property miss the change.
        /// </summary>
        public double YieldutilizationFactor
        {
            get { return yielduf; }
            set
            {
                yielduf = value;
                Notify("YieldutilizationFactor");
            }
        }

        /// <summary>
        /// Ratio is exported as NormalisedLambdaY.
        /// </summary>
        public double Ratio
        {
            get { return ratio; }
            set
            {
                ratio = value;
                Notify("Ratio");
            }
        }

        // The yielding screen's export reads the row under these names.
        public string Material => MaterialType;
        /// <summary>
        /// These read-only names raise no change of their own. Setting StressX raises "StressX"
        /// only, not "LocalSigmaX".
        /// </summary>
        public double LocalSigmaX => StressX;
        public double LocalSigmaY => StressY;
        public double LocalTauXY => ShearStress;
        public double MisesStress => VonMisesStress;
        public double Lperm => Permissible;
        /// <summary>
        /// LambdaY returns YieldutilizationFactor, and NormalisedLambdaY below returns Ratio.
        /// </summary>
        public double LambdaY => YieldutilizationFactor;
        public double NormalisedLambdaY => Ratio;
    }
}
