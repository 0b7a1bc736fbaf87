/*
 * Builds explanatory output trees for a stiffener calculation by attaching value attributes as
 * children of intermediate nodes, each tagged with a reference string. The calculation-point,
 * sloshing and corrosion builders are independent, and each fills a node only while that node's
 * Children is still null. The checks happen at several levels, so a node that already has children
 * is not filled a second time. The corrosion builder picks the content type shown from the
 * attached compartment when there is one, and otherwise from the strake or "External".
 * LoadConditionNaming turns condition identifiers into readable labels.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
	public partial class StiffenerCalculator : Csrs.DataModel.Entities.ADataModelRuleCalculator, IStructureCalculator
	{
        private void CreateStiffenerTree(Csrs.DataModel.Entities.StiffenerIntermediate stiffenerintermediate,
            Csrs.DataModel.Entities.StiffenerProperty stiffener,
            Csrs.DataModel.Entities.LSStrake outputStrake,
            LocalScantling currentLocalScantling, Csrs.DataModel.Entities.MaterialModel material)
        {
            // The whole tree is skipped once the output node has children, so a later call leaves
            // the existing tree as it is.
            if (stiffenerintermediate.OutputNode.Children == null)
            {
                // The calculation point goes in first, so the attributes added to it below appear
                // nested one level under the output node.
                stiffenerintermediate.OutputNode.AddOutput(stiffenerintermediate.CalculationPoint, "", "");

                // Fresh attributes wrap the plain X, Y and Z values, so the load point's own
                // children are not carried into this tree.
                Csrs.Common.Base.DataAttribute<double> lastAttributeX = stiffener.LoadCalculationPoint.X.Value.CreateAttribute("x- coordinate of Load calculation point", "m");
                Csrs.Common.Base.DataAttribute<double> lastAttributeY = stiffener.LoadCalculationPoint.Y.Value.CreateAttribute("y- coordinate of Load calculation point", "m");
                Csrs.Common.Base.DataAttribute<double> lastAttributeZ = stiffener.LoadCalculationPoint.Z.Value.CreateAttribute("z- coordinate of Load calculation point", "m");
                if (stiffenerintermediate.CalculationPoint.Children == null)
                {
                    stiffenerintermediate.CalculationPoint.AddOutput(lastAttributeX, "1-4-6/Symbols", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(lastAttributeY, "1-4-6/Symbols", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(lastAttributeZ, "1-4-6/Symbols", "");

                    stiffenerintermediate.CalculationPoint.AddOutput(stiffenerintermediate.Pressure, "1-6-5/ 1.1.1.", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(stiffener.YieldStress, "1-1-4/Table 5", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(stiffener.Sigma_1, "1-6-5/Symbols", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(stiffenerintermediate.SigmaAllow, "1-6-5/Symbols", "");
                    stiffenerintermediate.CalculationPoint.AddOutput(material.Grade, "1-1-4/Table 3", "");
                    // This is checked on its own because the grade node can already carry children
                    // even when the calculation point is still empty.
                    if (material.Grade.Children == null)
                        material.Grade.AddOutput(material.YieldStress, "1-1-4/Table 3", "");
                }
                // Distributed load, maximum load height and plate angle hang under the allowable
                // stress, not beside it.
                if (stiffenerintermediate.SigmaAllow.Children == null)
                {
                    stiffenerintermediate.SigmaAllow.AddOutput(stiffenerintermediate.DistributedLoad, "1-3-7/ 1.4.3", "");
                    stiffenerintermediate.SigmaAllow.AddOutput(stiffenerintermediate.MaximumLoadHeight, "1-3-7/ 1.4.3", "");
                    // The plate inclination value is wrapped in a new attribute so it gets the
                    // "Angle, PHI_w" label in degrees.
                    stiffenerintermediate.SigmaAllow.AddOutput(stiffener.PlateInclination.Value.CreateAttribute("Angle, PHI_w", "deg"), "1-3-7/ 1.4.3", "");
                }
            }
        }

        private void SloshingTreeCreation(Csrs.DataModel.Entities.StiffenerIntermediate stiffIM, Csrs.DataModel.Entities.LSStiffener lstiffener, Csrs.DataModel.Entities.StiffenerProperty stiffProperty, Csrs.DataModel.Entities.MaterialModel material, Csrs.DataModel.Entities.SectionModel m_sectionModelingModel)
        {
            if (stiffIM.Sloshing.Children == null)
            {
                // The width copy takes the original's Children, so its sub-tree shows up under the
                // sloshing node.
                Csrs.Common.Base.DataAttribute<double> lcpcHA = stiffIM.SloshingWidth.Value.CreateAttribute(stiffIM.SloshingWidth.Description, stiffIM.SloshingWidth.Units);
                lcpcHA.Children = stiffIM.SloshingWidth.Children;

                // The height copy gets no Children, so only the bare value appears.
                Csrs.Common.Base.DataAttribute<double> lcpcHH = stiffIM.SloshingHeight.Value.CreateAttribute(stiffIM.SloshingHeight.Description, stiffIM.SloshingHeight.Units);

                // stiffProperty may be null; in that case only the yield stress line is left out.
                if (stiffProperty != null)
                    stiffIM.Sloshing.AddOutput(stiffProperty.YieldStress, "1-1-4/Table 5", "");
                stiffIM.Sloshing.AddOutput(lcpcHA, "1-10-4/Symbols", "");
                stiffIM.Sloshing.AddOutput(lcpcHH, "1-10-4/2.2.1", "");
                stiffIM.Sloshing.AddOutput(material.YieldStress.Value.CreateAttribute("Specified minimum yield stress, R_eH", "N/mm2"),"1-1-4/Table 3","");
                // This value comes from the class field m_currentLocalScantling, not from any
                // parameter.
                stiffIM.Sloshing.AddOutput(m_currentLocalScantling.SloshingAdjancentValue,"1-10-4/2.2.1","");
            }
            // This step sits outside the Children check above, so it runs whether or not the
            // sloshing node was already filled. PSMCompartmentInformation is only tested for null;
            // the loop itself walks stiffIM.SloshingPrecals.
            if (stiffProperty != null && stiffProperty.PSMCompartmentInformation != null)
            {
                foreach (IntermediateCompartmentInformation pmscomp in stiffIM.SloshingPrecals)
                {
                    foreach (Csrs.Interfaces.IDataAttribute comp in pmscomp.LoadLines.Children)
                    {
                        // Every child of each compartment's load lines is added flat under the
                        // sloshing node.
                        stiffIM.Sloshing.AddOutput(comp, "1-10-4/2.2.1", "");
                    }
                }
            }
        }

        #region Corrosion tree formation
        private void CorrosionTreeCreation(Csrs.DataModel.Entities.LSStrake lsStrake,
            ref Csrs.DataModel.Entities.LSStiffener lsStiffener, string webType,Csrs.DataModel.Entities.StiffenerProperty stiffener)
        {
            // Any exception is logged below and swallowed, which can leave the tree partly built.
            try
            {
                var compID = m_queryAPI.GetAttached3DCompartmentIdByStiffenerId(m_sectionModelingModel.SectionID.Value, lsStiffener.StiffenerID.Value);
                ContentType contentType = ContentType.Default;
                // An ID of zero or less means no attached compartment, so the content type stays
                // Default.
                if (compID > 0)
                {
                    // If no compartment has a matching identifier, FirstOrDefault returns the
                    // enum's default value.
                    contentType = Csrs.DataModel.Entities.SectionModel.Current.Compartments.Where(s => s.Identifier == compID).Select(s => s.ContentType.Value).FirstOrDefault();
                }
                Csrs.Common.Base.DataAttribute<double> reservedCorrosion = lsStiffener.CorrosionAddition.Value.CreateAttribute
                            ("Corrosion addition, " + webType, lsStiffener.CorrosionAddition.Units);
                // The reserved thickness is always shown as a fixed 0.5 mm.
                Csrs.Common.Base.DataAttribute<double> tResCorrosion = (0.5d).CreateAttribute("Reserved thickness, tres", "mm");
                // The additional corrosion starts at 0 and is shown only when one of the coating
                // checks below matches.
                Csrs.Common.Base.DataAttribute<double> addition = (0.0d).CreateAttribute("Additional corrosion", "mm");
                if (reservedCorrosion.Children == null)
                {
                    reservedCorrosion.AddOutput(tResCorrosion, "1-3-3/Symbols", "");
                    if (stiffener.Degree.Children == null)
                    {
                        if (contentType == ContentType.Default)
                        {
                            // A stiffener angle within 0.001 of zero shows the strake's content
                            // type; any other angle shows External. For example, 0.0005 gives the
                            // strake's type and 90 gives External.
                            if (Math.Abs(stiffener.Angle.Value - 0.0d) <= 0.001)
                                stiffener.Degree.AddOutput(("Content Type = " + lsStrake.ContentType.Value.ToString()).CreateAttribute("", ""), "", "");
                            else
                                stiffener.Degree.AddOutput(("Content Type = External").CreateAttribute("", ""), "", "");
                        }
                        else
                            stiffener.Degree.AddOutput(("Content Type = " + contentType).CreateAttribute("", ""), "", "");
                    }
                    // The Degree node is attached whether it was just filled or already had
                    // children.
                    reservedCorrosion.AddOutput(stiffener.Degree, "1-3-3/Table 1", "");
                    // A wet coating paired with a cargo tank, on either side, gives 0.7 mm; paired
                    // with a superstructure it gives 0.5 mm. No two of the four checks can hold at
                    // once, so the shared addition attribute is attached at most once.
                    if (lsStrake.ContentType.Value == ContentType.WetCoating && lsStrake.DryCoatingZone.Value == ContentType.CargoTank)
                    {
                        addition.SetValue(0.7);
                        reservedCorrosion.AddOutput(addition, "1-3-3/Table 1", "");
                    }
                    if (lsStrake.DryCoatingZone.Value == ContentType.WetCoating && lsStrake.ContentType.Value == ContentType.CargoTank)
                    {
                        addition.SetValue(0.7);
                        reservedCorrosion.AddOutput(addition, "1-3-3/Table 1", "");
                    }
                    if (lsStrake.ContentType.Value ==  ContentType.WetCoating && lsStrake.DryCoatingZone.Value == ContentType.Supersturcture)
                    {
                        addition.SetValue(0.5);
                        reservedCorrosion.AddOutput(addition, "1-3-3/Table 1", "");
                    }
                    if (lsStrake.DryCoatingZone.Value == ContentType.WetCoating && lsStrake.ContentType.Value == ContentType.Supersturcture)
                    {
                        addition.SetValue(0.5);
                        reservedCorrosion.AddOutput(addition, "1-3-3/Table 1", "");
                    }
                    // The finished corrosion node is attached to the stiffener's own output node,
                    // not to the strake.
                    lsStiffener.Intermediate.OutputNode.AddOutput(reservedCorrosion, "1-3-3/Symbols", "");
                }
            }
            catch (Exception ex)
            {
                // The error is logged with high priority and the calculation carries on.
                Csrs.Log.CsrsLogger.AddLogEntry("Stiffener - corrosion Tree formation error", ex, EnumCategory.ERROR, EnumPriority.HIGH);
            }
        }

        #endregion
        /// <summary>
        /// Maps condition identifiers to spaced, readable labels, such as "NormalBallast" to
        /// "Normal ballast".
        /// </summary>
        string LoadConditionNaming(string loadCondition)
        {
            switch (loadCondition)
            {
                case "HomogeneousFullyFilled":
                    return "Homogeneous fully filled";
                case "HomogeneousPartiallyFilled":
                    return "Homogeneous partially filled";
                case "AlternateFullyFilled":
                    return "Alternate fully filled";
                case "AlternatePartiallyFilled":
                    return "Alternate partially filled";
                case "SteelCoilLoading":
                    return "Steel coil loading";
                case "NormalBallast":
                    return "Normal ballast";
                case "HeavyBallast":
                    return "Heavy ballast";
                case "HarbourTesting":
                    return "Harbour testing";
                case "FullLoad":
                    return "Full load";
                case "PartialLoad":
                    return "Partial load";
                // An unrecognized string is returned unchanged, and a null input falls through to
                // here and returns null.
                default:
                    return loadCondition;
            }
        }
	}
}
