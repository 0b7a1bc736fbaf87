/*
 * Computes net section properties of a stiffener profile. It looks the profile up by its
 * Description in the project stiffener library, which is resolved from the container as "Root". It
 * then feeds the profile's dimensions into the calculator resolved as "StiffenerCalculatorAPI" and
 * copies selected slots of the calculator's 14-element result array into a StiffenerNetProperties
 * object. Every method drives the calculator in the same order: SetStiffenerProfileData,
 * SetCorrosion, SetBeff in the buckling method only, SetLinerReduction, Calculate, then
 * GetStiffenerResults. The methods differ in three ways: whether the dimensions come from the
 * library or from parameters, how library profile types are remapped to BTEE or UTEE shapes, and
 * whether they fill the caller's object and return a bool or return a new object.
 */
namespace Csrs.DataModelModule
{
    using Csrs.Modeler;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Prism.Logging;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Csrs.DataModel;
    using Csrs.StiffenerLibrary;
    using System;
    using Csrs.Common;
    using Csrs.StiffenerLibrary.Enumerations;
    using System.Linq;
    using Csrs.DataModel.Entities;

    // Creating a normal class because we don't need a fully blown module, with ModuleManager etc. 
    public class StiffenerNetPropertyCalculator
    {
        /// <summary>
        /// Holds no state; every calculation method is static, so an instance carries nothing.
        /// </summary>
        public StiffenerNetPropertyCalculator()
        {
        }

        //To calculate stiffener net property valus
        public static bool GetStiffenerNetProperties(StiffenerNetProperties stifferNetProperties)
        {
            // When no library stiffener has a Description equal to ProfileName, the method returns
            // false and leaves the argument untouched. Otherwise it fills the argument in place
            // and returns true. It also returns true after an exception has been caught and
            // logged, in which case only the properties assigned before the failure hold new
            // values.
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Any(x => x.Description.Value == stifferNetProperties.ProfileName))
            {
                try
                {
                    // Any above guarantees that First finds an element; when several library
                    // entries share the description, the first one in list order is used.
                    StiffenersModel stfModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Where(x => x.Description.Value == stifferNetProperties.ProfileName).First();

                    IInternalApplicationInterface StiffenerCalculatorAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                    // The stored profile type goes through Convert.ToInt16 before the enum cast,
                    // so a value that cannot be converted throws and ends in the catch block,
                    // which logs the failure.
                    StiffenerProfileType StiffenerProfileTypeName = (StiffenerProfileType)Convert.ToInt16(stfModel.ProfileType.Value);

                    double sfFlangeThickness = 0;
                    double bEffective = 0;
                    double sfFlangeWidth = 0;
                    double sfWebHeightDef = 0;
                    // The BTEE remapping runs only when Environment.OSVersion reports a major
                    // version of 9 or higher and the library type is BTEE. In that case the web
                    // height is DW minus B1F, the flange width is BF plus TW, TW is passed as the
                    // thickness and TF is passed as bEffective. On lower major versions, a BTEE
                    // entry falls through to the final else branch with its library dimensions
                    // unchanged.
                    if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        sfFlangeThickness = Convert.ToDouble(stfModel.TW.Value);
                        sfFlangeWidth = Convert.ToDouble(stfModel.BF.Value);
                        sfWebHeightDef = Convert.ToDouble(stfModel.DW.Value) - Convert.ToDouble(stfModel.B1F.Value);
                        bEffective = Convert.ToDouble(stfModel.TF.Value);
                        // Worked example: BF=100, TW=10, DW=200, B1F=90 and TF=10 give a flange
                        // width of 110 and a web height of 110, and bEffective 10 equals the
                        // thickness 10, so BTEE is sent; any mismatch sends UTEE with the same
                        // numbers.
                        sfFlangeWidth = sfFlangeWidth + sfFlangeThickness;
                        // The test uses exact double equality, so values that differ only by
                        // rounding after the subtraction or addition take the UTEE branch.
                        if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                        else
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                    }
                    else if (StiffenerProfileTypeName == StiffenerProfileType.NANG || StiffenerProfileTypeName == StiffenerProfileType.LANG)
                    {
                        // NANG and LANG pass the library values straight through but put DW in the
                        // final argument, where every other branch passes Alpha.
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.DW.Value));
                    }
                    else
                    {
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    }

                    StiffenerCalculatorAPI.SetCorrosion(Convert.ToDouble(stifferNetProperties.Corrosion), Convert.ToDouble(stifferNetProperties.Corrosion), 0);

                    // Always passes a fresh three-element array of zeros.
                    StiffenerCalculatorAPI.SetLinerReduction(new double[3]);

                    StiffenerCalculatorAPI.Calculate();

                    // GetStiffenerResults fills this 14-slot array; this method reads slots 3, 4,
                    // 5, 6, 7, 8, 12 and 13 and ignores the rest.
                    double[] CalculationResult = new double[14];
                    StiffenerCalculatorAPI.GetStiffenerResults(ref CalculationResult, null);

                    stifferNetProperties.Area = Convert.ToDouble(CalculationResult[3]);
                    stifferNetProperties.I2 = Convert.ToDouble(CalculationResult[6]);
                    stifferNetProperties.ZTop = Convert.ToDouble(CalculationResult[7]);
                      stifferNetProperties.ZBtm = Convert.ToDouble(CalculationResult[8]);
                    // SMzz is forced to 0 rather than taken from the results.
                    stifferNetProperties.SMzz = 0;
                    stifferNetProperties.Ipn = Convert.ToDouble(CalculationResult[12]);
                    stifferNetProperties.Iwn = Convert.ToDouble(CalculationResult[13]);

                    // J uses the same condition as the profile setup: the remapped BTEE gets the
                    // reduced web height (DW minus B1F), and every other case gets the raw library
                    // DW.
                    if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        stifferNetProperties.J = sfWebHeightDef;
                    }
                    else
                    {
                        stifferNetProperties.J = Convert.ToDouble(stfModel.DW.Value);
                    }
                    stifferNetProperties.I1 = Convert.ToDouble(CalculationResult[4]);
                    stifferNetProperties.Powers = Convert.ToDouble(CalculationResult[5]);

                    // A remapped BTEE is always reported as UTEE, from the Csrs.Common
                    // enumeration, even when the geometry test sent BTEE to the calculator. Other
                    // types are reported as the integer value of their library enum.
                    if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.UTEE);
                    }
                    else
                    {
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(StiffenerProfileTypeName);
                    }
                }
                catch (Exception exception)
                {
                    // The logged message carries only the requested profile name and corrosion
                    // value.
                    CsrsException exc = new CsrsException("Failed to calculate Net Properties for the Stiffener : {0} and Corrosion : {1}", stifferNetProperties.ProfileName, stifferNetProperties.Corrosion);
                    exc.Log();
                }
                // Reached both after success and after a logged failure.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new StiffenerNetProperties for buckling checks, or null when the name is
        /// neither in the library nor contains "SFDefault". For library profiles, the caller's
        /// dimensions replace the library ones only for HOLB, JBLB and BTEE; AOTE replaces only the
        /// web thickness. Unlike the other methods, it passes plate corrosion, effective breadth
        /// and plate thickness, and it fills HW_red, ZLna and ZLnf but not Powers.
        /// </summary>
        public static StiffenerNetProperties GetStiffenerNetPropertiesForBuckling(double hw, double tw, double bf, double tf, double tw_red, double StfCor, double bEff, double pltThickness, double PltCor, string ProfileName)
        {
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Any(x => x.Description.Value == ProfileName))
            {
                // Declared outside the try block so that it can be returned after the catch; if
                // the calculation throws, the returned object keeps whatever values were assigned
                // before the failure.
                StiffenerNetProperties stifferNetProperties = null;
                try
                {
                    stifferNetProperties = new StiffenerNetProperties();
                    StiffenersModel stfModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Where(x => x.Description.Value == ProfileName).First();

                    IInternalApplicationInterface StiffenerCalculatorAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                    StiffenerProfileType StiffenerProfileTypeName = (StiffenerProfileType)Convert.ToInt16(stfModel.ProfileType.Value);
                    // HOLB and JBLB are sent as UANG using the caller's tw, hw, bf and tf with the
                    // library radii. AOTE keeps its type and library dimensions except that the
                    // reduced thickness tw_red replaces the web thickness.
                    if (StiffenerProfileTypeName == StiffenerProfileType.HOLB || StiffenerProfileTypeName == StiffenerProfileType.JBLB)
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UANG, tw, hw, bf, tf, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    else if (StiffenerProfileTypeName == StiffenerProfileType.AOTE)
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, tw_red, Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    else if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        // This changes only the local copy of bf. Unlike the other methods, hw is
                        // not reduced by B1F here. Example: hw=110, bf=100, tw=10 and tf=10 give
                        // bf=110, so the test passes and BTEE is sent.
                        bf += tw;
                        if (hw == bf && tf == tw)
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, tw, hw, bf, tf, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        else
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, tw, hw, bf, tf, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    }
                    else if (StiffenerProfileTypeName == StiffenerProfileType.NANG || StiffenerProfileTypeName == StiffenerProfileType.LANG)
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.DW.Value));
                    else
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    // Both stiffener corrosion slots get StfCor and the third slot gets the plate
                    // corrosion PltCor.
                    StiffenerCalculatorAPI.SetCorrosion(StfCor, StfCor, PltCor);
                    // Effective breadth and plate thickness are set only in this method.
                    StiffenerCalculatorAPI.SetBeff(bEff, pltThickness);
                    StiffenerCalculatorAPI.SetLinerReduction(new double[3]);
                    StiffenerCalculatorAPI.Calculate();

                    double[] CalculationResult = new double[14];
                    StiffenerCalculatorAPI.GetStiffenerResults(ref CalculationResult, null);

                    // Slot 1 is read only by this method.
                    stifferNetProperties.HW_red = CalculationResult[1];
                    stifferNetProperties.Area = CalculationResult[3];
                    stifferNetProperties.I2 = CalculationResult[6];
                    stifferNetProperties.ZTop = CalculationResult[7];
                    stifferNetProperties.ZBtm = CalculationResult[8];
                    stifferNetProperties.SMzz = 0;
                    stifferNetProperties.Ipn = CalculationResult[12];
                    stifferNetProperties.Iwn = CalculationResult[13];

                    // J is the library DW in every branch, including the remapped BTEE, whereas
                    // GetStiffenerNetProperties uses the reduced web height there.
                    stifferNetProperties.J = Convert.ToDouble(stfModel.DW.Value);

                    // Slots 9 and 10 are read only in this method.
                    stifferNetProperties.ZLna = CalculationResult[9];
                    stifferNetProperties.ZLnf = CalculationResult[10];
                    stifferNetProperties.I1 = CalculationResult[4];
                    // The type reporting matches GetStiffenerNetProperties: a BTEE remapped under
                    // the version check is reported as UTEE; all others keep their library enum
                    // value, including HOLB and JBLB, which were calculated as UANG.
                    if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.UTEE);
                    else
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(StiffenerProfileTypeName);
                }
                catch (Exception exception)
                {
                    CsrsException exc = new CsrsException("Failed to calculate Net Properties for the Stiffener : {0} and Corrosion : {1}", stifferNetProperties.ProfileName, stifferNetProperties.Corrosion);
                }
                return stifferNetProperties;
            }
            else if (ProfileName.Contains("SFDefault"))
            {
                // This branch is reached for names that are not in the library but contain
                // "SFDefault" (a case-sensitive match). A null ProfileName fails the library
                // lookup and then throws at Contains, outside any try block.
                StiffenerNetProperties stifferNetProperties = null;
                try
                {
                    stifferNetProperties = new StiffenerNetProperties();

                    IInternalApplicationInterface StiffenerCalculatorAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                    // Without a library entry, the profile is built as HOLB entirely from the
                    // parameters, with radii, B1F and Alpha set to 0.
                    StiffenerProfileType StiffenerProfileTypeName = StiffenerProfileType.HOLB;
                    StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, tw, hw, bf, tf, 0, 0, 0, 90, 0, 0);
                    StiffenerCalculatorAPI.SetCorrosion(StfCor, StfCor, PltCor);
                    StiffenerCalculatorAPI.SetBeff(bEff, pltThickness);
                    StiffenerCalculatorAPI.SetLinerReduction(new double[3]);
                    StiffenerCalculatorAPI.Calculate();

                    double[] CalculationResult = new double[14];
                    StiffenerCalculatorAPI.GetStiffenerResults(ref CalculationResult, null);

                    stifferNetProperties.Area = CalculationResult[3];
                    stifferNetProperties.I2 = CalculationResult[6];
                    stifferNetProperties.ZTop = CalculationResult[7];
                    stifferNetProperties.ZBtm = CalculationResult[8];
                    stifferNetProperties.SMzz = 0;
                    stifferNetProperties.Ipn = CalculationResult[12];
                    stifferNetProperties.Iwn = CalculationResult[13];

                    // With no library DW available, J is the caller's web height.
                    stifferNetProperties.J = hw;

                    stifferNetProperties.ZLna = CalculationResult[9];
                    stifferNetProperties.ZLnf = CalculationResult[10];
                    stifferNetProperties.I1 = CalculationResult[4];
                    stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(StiffenerProfileTypeName);

                }
                catch (Exception exception)
                {
                    CsrsException exc = new CsrsException("Failed to calculate Net Properties for the Stiffener : {0} and Corrosion : {1}", stifferNetProperties.ProfileName, stifferNetProperties.Corrosion);
                }
                return stifferNetProperties;
            }
            // Null tells the caller that the name matched neither the library nor the default
            // pattern.
            return null;
        }

        /// <summary>
        /// Has the same contract as GetStiffenerNetProperties: it fills the argument in place,
        /// returns false only when the name is not in the library, and returns true after a logged
        /// failure. It has no version condition, and it remaps NANG, FLAT, LANG, HOLB and JBLB into
        /// BTEE or UTEE geometry as well as BTEE itself.
        /// </summary>
        public static bool GetStiffenerNetProperties_Solution(StiffenerNetProperties stifferNetProperties)
        {
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Any(x => x.Description.Value == stifferNetProperties.ProfileName))
            {
                try
                {
                    StiffenersModel stfModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Where(x => x.Description.Value == stifferNetProperties.ProfileName).First();

                    IInternalApplicationInterface StiffenerCalculatorAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                    StiffenerProfileType StiffenerProfileTypeName = (StiffenerProfileType)Convert.ToInt16(stfModel.ProfileType.Value);

                    double sfFlangeWidth = 0;
                    double sfWebHeightDef = 0;
                    double sfFlangeThickness = 0;
                    double bEffective = 0;
                    double[] CalculationResult;
                    // BTEE and NANG share the same derivation: web height DW minus B1F, flange
                    // width BF plus TW, thickness TW and bEffective TF.
                    if (StiffenerProfileTypeName == StiffenerProfileType.BTEE || StiffenerProfileTypeName == StiffenerProfileType.NANG)
                    {
                        sfFlangeWidth = Convert.ToDouble(stfModel.BF.Value);
                        sfWebHeightDef = Convert.ToDouble(stfModel.DW.Value) - Convert.ToDouble(stfModel.B1F.Value);
                        sfFlangeThickness = Convert.ToDouble(stfModel.TW.Value);
                        bEffective = Convert.ToDouble(stfModel.TF.Value);
                        sfFlangeWidth = sfFlangeWidth + sfFlangeThickness;
                        if (StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                        {
                            if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                            {
                                StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                            }
                            else
                            {
                                StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                            }
                        }
                        // NANG uses the same BTEE or UTEE test but passes DW instead of Alpha in
                        // the final argument, as the NANG and LANG branches do elsewhere.
                        if (StiffenerProfileTypeName == StiffenerProfileType.NANG)
                        {
                            StiffenerProfileType profileType;
                            if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                            {
                                profileType = StiffenerProfileType.BTEE;
                            }
                            else
                            {
                                profileType = StiffenerProfileType.UTEE;
                            }
                            StiffenerCalculatorAPI.SetStiffenerProfileData(profileType, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.DW.Value));
                        }
                    }
                    else if (StiffenerProfileTypeName == StiffenerProfileType.FLAT || StiffenerProfileTypeName == StiffenerProfileType.LANG)
                    {
                        // FLAT and LANG derive the geometry the other way round. For example,
                        // DW=150 and TF=10 give a web height of 160; BF=170 and B1F=10 give a
                        // flange width of 160; TW=10 equals TF, so BTEE is sent.
                        bEffective = Convert.ToDouble(stfModel.TF.Value);
                        sfWebHeightDef = Convert.ToDouble(stfModel.DW.Value) + bEffective;
                        sfFlangeThickness = Convert.ToDouble(stfModel.TW.Value);
                        sfFlangeWidth = Convert.ToDouble(stfModel.BF.Value) - Convert.ToDouble(stfModel.B1F.Value);
                        if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                        else
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                    }
                    else if ((StiffenerProfileTypeName == StiffenerProfileType.HOLB || StiffenerProfileTypeName == StiffenerProfileType.JBLB))
                    {
                        // sfFlangeThickness is never set in this branch, so 0 is passed as the
                        // thickness. BTEE therefore needs bEffective to be exactly 0, which
                        // requires DW=18.4, and also needs the web height to equal the flange
                        // width.
                        sfWebHeightDef = Convert.ToDouble(stfModel.DW.Value);
                        double bbEffbulbw = 1;
                        double bbbulbw = 120 - Convert.ToDouble(stfModel.DW.Value);
                        // For DW above 120, bbbulbw is negative and the factor stays 1. For
                        // DW=100, bbbulbw is 20 and the factor is 1.1+400/3000≈1.233; with TF=10
                        // the flange width is 1.233×(10+14.93−2)≈28.27 and bEffective is
                        // 100/9.2−2≈8.87, so UTEE is sent.
                        if (bbbulbw >= 0)
                        {
                            bbEffbulbw = 1.1 + System.Math.Pow(bbbulbw, 2) / 3000;
                        }
                        sfFlangeWidth = bbEffbulbw * (Convert.ToDouble(stfModel.TF.Value) + ((Convert.ToDouble(stfModel.DW.Value) / 6.7) - 2));
                        bEffective = (Convert.ToDouble(stfModel.DW.Value) / 9.2) - 2;
                        if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                        else
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                    }
                    else
                    {
                        // Every other library type goes to the calculator unchanged with its
                        // library dimensions.
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                    }

                    StiffenerCalculatorAPI.SetCorrosion(Convert.ToDouble(stifferNetProperties.Corrosion), Convert.ToDouble(stifferNetProperties.Corrosion), 0);

                    StiffenerCalculatorAPI.SetLinerReduction(new double[3]);

                    StiffenerCalculatorAPI.Calculate();

                    CalculationResult = new double[14];
                    StiffenerCalculatorAPI.GetStiffenerResults(ref CalculationResult, null);

                    stifferNetProperties.Area = Convert.ToDouble(CalculationResult[3]);
                    stifferNetProperties.I2 = Convert.ToDouble(CalculationResult[6]);
                    stifferNetProperties.ZTop = Convert.ToDouble(CalculationResult[7]);
                      stifferNetProperties.ZBtm = Convert.ToDouble(CalculationResult[8]);
                    stifferNetProperties.SMzz = 0;
                    stifferNetProperties.Ipn = Convert.ToDouble(CalculationResult[12]);
                    stifferNetProperties.Iwn = Convert.ToDouble(CalculationResult[13]);

                    // Only BTEE gets the reduced web height; NANG, FLAT, LANG, HOLB and JBLB get
                    // the raw DW even though they were remapped above.
                    if (StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        stifferNetProperties.J = sfWebHeightDef;
                    }
                    else
                    {
                        stifferNetProperties.J = Convert.ToDouble(stfModel.DW.Value);
                    }
                    stifferNetProperties.I1 = Convert.ToDouble(CalculationResult[4]);
                    stifferNetProperties.Powers = Convert.ToDouble(CalculationResult[5]);

                    // Only BTEE is reported as UTEE; the other remapped types keep their library
                    // enum value.
                    if (StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.UTEE);
                    }
                    else
                    {
                        stifferNetProperties.Stiffener_prop_type = Convert.ToInt32(StiffenerProfileTypeName);
                    }
                }
                catch (Exception exception)
                {
                    CsrsException exc = new CsrsException("Failed to calculate Net Properties for the Stiffener : {0} and Corrosion : {1}", stifferNetProperties.ProfileName, stifferNetProperties.Corrosion);
                    exc.Log();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new object, or null when the name is not in the library. The caller's hw1,
        /// tw1, bf1 and tf1 are used only in the final branch; BTEE under the version check, NANG
        /// and LANG use the library values. It sets neither J, Stiffener_prop_type, ZLna nor ZLnf,
        /// and it does not call SetBeff.
        /// </summary>
        public static StiffenerNetProperties GetStiffenerNetPropertiesForOffset(double hw1, double tw1, double bf1, double tf1, string ProfileName, float stfcorr, float pltcorr)
        {
            StiffenerNetProperties stifferNetProperties = null;
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Any(x => x.Description.Value == ProfileName))
            {
                try
                {
                    stifferNetProperties = new StiffenerNetProperties();
                    StiffenersModel stfModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList.Where(x => x.Description.Value == ProfileName).First();

                    IInternalApplicationInterface StiffenerCalculatorAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                    StiffenerProfileType StiffenerProfileTypeName = (StiffenerProfileType)Convert.ToInt16(stfModel.ProfileType.Value);
                    if (Convert.ToDouble(System.Environment.OSVersion.Version.Major) >= 9 && StiffenerProfileTypeName == StiffenerProfileType.BTEE)
                    {
                        double sfFlangeWidth = Convert.ToDouble(stfModel.BF.Value);
                        double sfWebHeightDef = Convert.ToDouble(stfModel.DW.Value) - Convert.ToDouble(stfModel.B1F.Value);
                        double sfFlangeThickness = Convert.ToDouble(stfModel.TW.Value);
                        double bEffective = Convert.ToDouble(stfModel.TF.Value);
                        sfFlangeWidth = sfFlangeWidth + sfFlangeThickness;
                        if (sfWebHeightDef == sfFlangeWidth && bEffective == sfFlangeThickness)
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.BTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                        else
                        {
                            StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileType.UTEE, sfFlangeThickness, sfWebHeightDef, sfFlangeWidth, bEffective, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));
                        }
                    }
                    else if (StiffenerProfileTypeName == StiffenerProfileType.NANG || StiffenerProfileTypeName == StiffenerProfileType.LANG)
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, Convert.ToDouble(stfModel.TW.Value), Convert.ToDouble(stfModel.DW.Value), Convert.ToDouble(stfModel.BF.Value), Convert.ToDouble(stfModel.TF.Value), Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.DW.Value));
                    else
                        StiffenerCalculatorAPI.SetStiffenerProfileData(StiffenerProfileTypeName, tw1, hw1, bf1, tf1, Convert.ToDouble(stfModel.R1.Value), Convert.ToDouble(stfModel.R2.Value), Convert.ToDouble(stfModel.R3.Value), 90, Convert.ToDouble(stfModel.B1F.Value), Convert.ToDouble(stfModel.Alpha.Value));

                    // Float corrosions are widened to double, with stfcorr in both stiffener slots
                    // and pltcorr in the plate slot.
                    StiffenerCalculatorAPI.SetCorrosion(Convert.ToDouble(stfcorr), Convert.ToDouble(stfcorr), Convert.ToDouble(pltcorr));

                    StiffenerCalculatorAPI.SetLinerReduction(new double[3]);

                    StiffenerCalculatorAPI.Calculate();

                    double[] CalculationResult = new double[14];
                    StiffenerCalculatorAPI.GetStiffenerResults(ref CalculationResult, null);

                    stifferNetProperties.Area = Convert.ToDouble(CalculationResult[3]);
                    stifferNetProperties.I2 = Convert.ToDouble(CalculationResult[6]);
                    stifferNetProperties.ZTop = Convert.ToDouble(CalculationResult[7]);
                    stifferNetProperties.ZBtm = Convert.ToDouble(CalculationResult[8]);
                    stifferNetProperties.SMzz = 0;
                    stifferNetProperties.Ipn = Convert.ToDouble(CalculationResult[12]);
                    stifferNetProperties.Iwn = Convert.ToDouble(CalculationResult[13]);

                    stifferNetProperties.I1 = Convert.ToDouble(CalculationResult[4]);
                    stifferNetProperties.Powers = Convert.ToDouble(CalculationResult[5]);
                }
                catch (Exception exception)
                {
                    // The message reports 0 as the corrosion instead of stfcorr.
                    CsrsException exc = new CsrsException("Failed to calculate Net Properties for the Stiffener : {0} and Corrosion : {1}", ProfileName, 0);
                }
                return stifferNetProperties;
            }
            // Still null here, because the object is created only inside the library branch.
            return stifferNetProperties;
        }
    }
}
