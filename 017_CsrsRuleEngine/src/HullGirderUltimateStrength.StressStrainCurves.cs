/*
 * Builds a table of stress against relative strain for each element of a hull girder section, then
 * reads stresses back from those tables for a given curvature and zncur.
 * CreateStressRelativeStrainTable walks the stiffeners, stiffened panels and hard corners in
 * m_ultimateResidual. It fills each element's CalcOutputData tables and stores its governing
 * stress SigmaE and key MaxYD, plus a failure mode name for stiffeners. The CalcStressFor methods
 * turn curvature, a member dimension and zncur into a strain, convert it with RehA and
 * m_YoungsModE, and interpolate in those tables, so the tables must be filled first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{

    public partial class HullGirderUltimateStrength
    {
        #region Material elasto platic model

        /// <summary>
        /// Fills the hard corner's relative strain table with 240 points from -6.00 to 5.95 in
        /// steps of 0.05, each mapped to the stress from CalcSigma using the strake material's
        /// RehA. An exception is logged and swallowed, so the table may be left partly filled.
        /// </summary>
        private void StressStrainforHardCornerByElasto(HardCornerElement hardcorner)
        {
            try
            {

                double _sigma = 0d;
                double _epcelon = -6.00;
                HardCornerHelper.CopyHardCornerElementToCalcsOutput(hardcorner, new Dictionary<double, double> { });
                Log.Save("Elasto platic Mode - Hard Corner element id :" + Convert.ToString(hardcorner.ElementData.CornerId), EnumCategory.Calculation, EnumPriority.VeryHigh);
                // The loop runs 1..240, so 240 keys are stored and the last one is -6.00 + 239 ×
                // 0.05 = 5.95. The value 6.00 is computed after the final add and is never stored.
                for (int iLoop = 1; iLoop <= 240; iLoop++)
                {
                    _sigma = CalcSigma(_epcelon, hardcorner.CsrsStrakeData.Material.RehA);
                    // This guard keeps Add from throwing ArgumentException if the key is already
                    // in the dictionary.
                    if (!hardcorner.CalcOutputData.RelativeStrainStressDictionary.ContainsKey(_epcelon))
                    {
                        hardcorner.CalcOutputData.RelativeStrainStressDictionary.Add(_epcelon, _sigma);
                    }
                    Log.Save(String.Format("Epcelon:{0}, Sigma: {1} ", _epcelon, _sigma), EnumCategory.Calculation, EnumPriority.VeryHigh);
                    // Rounding to two decimals keeps the keys on the exact 0.05 grid. Repeatedly
                    // adding 0.05 in binary floating point drifts, and the exact-key lookups in
                    // LinearInterpolation would then miss.
                    _epcelon = Math.Round(_epcelon + 0.05, 2);
                }
            }
            catch (Exception ex)
            {
                Log.Save("Ultimate - Elasto method - Hard corner calculation error", ex, EnumCategory.Error, EnumPriority.VeryHigh);
            }
        }

        /// <summary>
        /// Uses the same grid as the hard corner but only 121 points (iLoop 0..120), so the plate
        /// table spans -6.00 to 0.00 inclusive. Positive strains for plates are read from the
        /// fabrication table instead.
        /// </summary>
        private void StressStrainforStiffPlateByElasto(StiffPlateElementModel stiffPlate)
        {
            try
            {
                double _sigma = 0d;
                double _epcelon = -6.00;
                StiffenedPanelHelper.CopyStiffPlateElementToCalcsOutput(stiffPlate, new Dictionary<double, double> { });
                for (int iLoop = 0; iLoop <= 120; iLoop++)
                {

                    _sigma = CalcSigma(_epcelon, stiffPlate.CsrsStrakeData.Material.RehA);

                    if (!stiffPlate.CalcOutputData.RelativeStrainStressDictionary.ContainsKey(_epcelon))
                    {
                        stiffPlate.CalcOutputData.RelativeStrainStressDictionary.Add(_epcelon, _sigma);
                    }
                    Log.Save(String.Format("Epcelon:{0}, Sigma: {1} ", _epcelon, _sigma), EnumCategory.Calculation, EnumPriority.VeryHigh);
                    _epcelon = Math.Round(_epcelon + 0.05, 2);
                }
            }
            catch (Exception ex)
            {
                Log.Save("Ultimate - Elasto method - Stiffened plate calculation error", ex, EnumCategory.Error, EnumPriority.VeryHigh);
            }
        }

        /// <summary>
        /// Stiffener version of the same 121-point grid from -6.00 to 0.00. It uses the stiffener's
        /// own Material.RehA rather than the strake material.
        /// </summary>
        private void StressStrainforStiffenerByElasto(OrdStiffElementModel stiff)
        {
            try
            {
                double _sigma = 0d;
                double _epcelon = -6.00;
                OrdinaryStiffenerHelper.CopyStiffenerToCalcsOutput(stiff, new Dictionary<double, double> { });
                
                Log.Save("Elasto platic Mode - Stiffener element id :" + Convert.ToString(stiff.StiffenerInfo.StiffenerId), EnumCategory.Calculation, EnumPriority.VeryHigh);
                for (int iLoop = 0; iLoop <= 120; iLoop++)
                {

                    _sigma = CalcSigma(_epcelon, stiff.Material.RehA);

                    if (!stiff.CalcOutputData.RelativeStrainStressDictionary.ContainsKey(_epcelon))
                    {
                        stiff.CalcOutputData.RelativeStrainStressDictionary.Add(_epcelon, _sigma);
                    }
                    Log.Save(String.Format("Epcelon:{0}, Sigma: {1} ", _epcelon, _sigma), EnumCategory.Calculation, EnumPriority.VeryHigh);
                    _epcelon = Math.Round(_epcelon + 0.05, 2);
                }
            }
            catch (Exception ex)
            {
                Log.Save("Ultimate - Elasto method - Stiffener element calculation error", ex, EnumCategory.Error, EnumPriority.VeryHigh);
            }
        }

        /// <summary>
        /// Computes the stress for one grid point. CalcConstant.CalcStress works from the relative
        /// strain alone, MinCalStress combines that with RehA, and the result goes through
        /// SqrCheck.getSQRRoot with the string passed along as a label.
        /// </summary>
        private double CalcSigma(double relativeStrain, double rehA)
        {
            double _stress = CalcConstant.CalcStress(relativeStrain);
            return SqrCheck.getSQRRoot(CalcConstant.MinCalStress(_stress, rehA), "Ultimate - Simga");
        }

        #endregion

        #region 04   Curvature and Stress curve for panel hard corner element

        /// <summary>
        /// Returns three stresses in a fixed order: starboard, port, bottom. For each member, the
        /// web height divided by 1000 (800 becomes 0.8), the curvature and zncur give a strain.
        /// That strain is converted with RehA and m_YoungsModE and then looked up in the hard
        /// corner's single relative strain table.
        /// </summary>
        private List<double> CalcStressForHardCornerElement(HardCornerElement hardcorner
            , double curvature
            , double zncur)
        {
            List<double> _stress = new List<double>(3);
            double _stressStarbord = 0.00;
            double _stressPort = 0.00;
            double _stressBottom = 0.00;
            double _stressStarbordYD = 0.00;
            double _stressPortYD = 0.00;
            double _stressBottomYD = 0.00;
            double _strainStarbordYD = 0.00;
            double _strainPortYD = 0.00;
            double _strainBottomYD = 0.00;

            _strainStarbordYD = CommonConstants.CalcUltimateStrain(curvature
                , hardcorner.ElementData.ShipsideMemberWebHeight / 1000d
                , zncur);
            _strainPortYD = CommonConstants.CalcUltimateStrain(curvature
                , hardcorner.ElementData.PortsideMemberWebHeight / 1000d
                , zncur);
            _strainBottomYD = CommonConstants.CalcUltimateStrain(curvature
                , hardcorner.ElementData.BottomsideMemberWebHeight / 1000d
                , zncur);

            _stressStarbordYD = CalcConstant.ConvertToYield(_strainStarbordYD,
                                                            hardcorner.CsrsStrakeData.Material.RehA,
                                                            m_YoungsModE);
            _stressPortYD = CalcConstant.ConvertToYield(_strainPortYD,
                                                        hardcorner.CsrsStrakeData.Material.RehA,
                                                        m_YoungsModE);
            _stressBottomYD = CalcConstant.ConvertToYield(_strainBottomYD,
                                                          hardcorner.CsrsStrakeData.Material.RehA,
                                                          m_YoungsModE);

            // All three lookups use the same table, which StressStrainforHardCornerByElasto fills
            // when CreateStressRelativeStrainTable processes each hard corner.
            _stressStarbord = LinearInterpolation(hardcorner.CalcOutputData.RelativeStrainStressDictionary
                , _stressStarbordYD);
            _stressPort = LinearInterpolation(hardcorner.CalcOutputData.RelativeStrainStressDictionary, _stressPortYD);
            _stressBottom = LinearInterpolation(hardcorner.CalcOutputData.RelativeStrainStressDictionary
                , _stressBottomYD);

            _stress.Add(_stressStarbord);
            _stress.Add(_stressPort);
            _stress.Add(_stressBottom);

            return _stress;

        }

        #endregion

        #region 06 Curvature and Stress curve for stiffener

        /// <summary>
        /// Gives one stiffener's stress at the given curvature. The strain comes from HWeb/1000 and
        /// zncur and is converted with RehA and m_YoungsModE. A positive strain reads the
        /// four-value buckling table, while a zero or negative strain reads the elasto relative
        /// strain table.
        /// </summary>
        private double CalcStressForStiffener(OrdStiffElementModel stiffEle
            , double curvature
            , double zncur)
        {
            double _stress = 0.00;

            List<double> _bucklingStress = new List<double>();
            double _strainYD = 0.00;
            double _stressYD = 0.00;
            _strainYD = CommonConstants.CalcUltimateStrain(curvature
                                                     , stiffEle.PltBucklingData.HWeb / 1000d
                                                     , zncur);

            _stressYD = CalcConstant.ConvertToYield(_strainYD,
                                                    stiffEle.Material.RehA,
                                                    m_YoungsModE);
            if (_strainYD > 0)
            {
                _bucklingStress = LinearInterpolationBuckling(stiffEle.CalcOutputData.FabricationFailureMode
                                                            , _stressYD);
                // If the buckling lookup yields null, the stress stays 0.
                if (_bucklingStress != null)
                {
                    // The governing buckling stress is the least of the first two values and the
                    // larger of the last two. For example, [250, 240, 200, 180] gives min(250,
                    // 240, max(200, 180)) = 200. CreateStressRelativeStrainTable uses the same
                    // combination for SigmaE.
                    _stress = Math.Min(Math.Min(_bucklingStress[0]
                                              , _bucklingStress[1])
                                         , Math.Max(_bucklingStress[3]
                                                  , _bucklingStress[2]));
                }
            }
            else
            {
                _stress = LinearInterpolation(stiffEle.CalcOutputData.RelativeStrainStressDictionary
                                            , _stressYD);
            }
            return _stress;
        }

        #endregion

        #region 05 Curvature and Stress curve for stiffened panel

        /// <summary>
        /// Panel version of the stiffener calculation: the strain uses StiffenerSpace/1000 as the
        /// distance input. A positive strain interpolates in the single-valued fabrication table
        /// and any other strain in the elasto table, with no four-mode combination.
        /// </summary>
        private double CalcStressForStiffenedPanel(StiffPlateElementModel stiffPlate,
                                                   double curvature,
                                                   double zncur)
        {
            double _stress = 0.00;
            double _strainYD = CommonConstants.CalcUltimateStrain(curvature
                , stiffPlate.PlateInfo.StiffenerSpace / 1000d
                , zncur);
            double _stressYD = CalcConstant.ConvertToYield(_strainYD,
                                                           stiffPlate.CsrsStrakeData.Material.RehA,
                                                           m_YoungsModE);

            if (_strainYD > 0)
            {
                _stress = LinearInterpolation(stiffPlate.CalcOutputData.FabricationFailureMode,
                                              _stressYD);
            }
            else
            {
                _stress = LinearInterpolation(stiffPlate.CalcOutputData.RelativeStrainStressDictionary,
                                              _stressYD);
            }
            return _stress;
        }

        #endregion

        #region Supporting function

        /// <summary>
        /// Returns the buckling failure mode whose stress equals the given stress
        /// </summary>
        /// <param name="bucklingValues">Buckling stresses per failure mode</param>
        /// <param name="sigma">Governing stress</param>
        /// <returns>Name of the failure mode</returns>
        private string GetBucklingFailureMode(List<double> bucklingValues, double sigma)
        {

            // The comparison is exact equality. It works because callers pass a sigma taken from
            // this same list by Min and Max, so it matches an entry bit for bit. Checks run in
            // index order, so on a tie the lower index wins: [180, 180, 250, 100] gives sigma 180
            // and returns beam column.
            if (bucklingValues[0] == sigma)
            {
                return "Beam column buckling";
            }
            else if (bucklingValues[1] == sigma)
            {
                return "Torsional buckling";
            }
            else if (bucklingValues[2] == sigma)
            {
                return "Web buckling of flanged profiles";
            }
            else if (bucklingValues[3] == sigma)
            {
                return "Web buckling of flat bars";
            }
            else
            {
                // Reached only when sigma equals none of the four entries.
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the stress for a key from a strain/stress table. An exact key hit is returned
        /// directly; otherwise the value is interpolated between the nearest key below and the
        /// nearest key above. For example, with keys -6.00→a and -5.95→b, an input of -5.97 gives a
        /// + 0.6(b − a). A null table returns 0.
        /// </summary>
        private double LinearInterpolation(Dictionary<double, double> Stress, double _inputStrain)
        {
            var curvatureInput = _inputStrain;
            double _y1 = 0.00;
            double _y2 = 0.00;
            double _y = 0.0;
            if (Stress != null)
            {
                Stress.TryGetValue(curvatureInput, out _y);

                // A miss leaves _y at 0, and a stored value of exactly 0 also counts as a miss, so
                // such a key is interpolated from its neighbours.
                if (_y == 0)
                {
                    // When no key lies below (or above) the input, FirstOrDefault returns 0, so 0
                    // becomes that end of the interval. TryGetValue then gives the value stored at
                    // key 0, or 0 if that key is absent.
                    double _x1 = Stress.Keys.Where(_relativeStrainKey => _relativeStrainKey < curvatureInput).
                                                    OrderByDescending(_relativeStrainKey => _relativeStrainKey).
                                                    FirstOrDefault();
                    double _x2 = Stress.Keys.Where(_relativeStrainKey => _relativeStrainKey > curvatureInput).
                                                    OrderBy(_relativeStrainKey => _relativeStrainKey).
                                                    FirstOrDefault();
                    Stress.TryGetValue(_x1, out _y1);
                    Stress.TryGetValue(_x2, out _y2);

                    _y = CalcLinearInterPolation(_x1
                                                            , _x2
                                                            , _y1
                                                            , _y2
                                                            , curvatureInput);
                }

            }



            return _y;
        }

        /// <summary>
        /// Calculate Linear InterPolation
        /// </summary>
        /// <param name="x1">Low side of X-axis input</param>
        /// <param name="x3">High side of X-axis input</param>
        /// <param name="y1">Value of Low side of X-axis input</param>
        /// <param name="y3">Value of High side of X-axis input</param>
        /// <param name="x2">Critical point input</param>
        /// <returns>Linear InterPolation value</returns>
        private static double CalcLinearInterPolation(double x1
                                                    , double x3
                                                    , double y1
                                                    , double y3
                                                    , double x2)
        {
            double _result = 0.00;
            // Argument order is (low x, high x, low y, high y, point). For example, x1=1, x3=2,
            // y1=100, y3=200, x2=1.5 gives 0.5 × 100 / 1 + 100 = 150. Points outside [x1, x3]
            // extrapolate along the same line.
            _result = ((x2 - x1) * (y3 - y1) / (x3 - x1)) + y1;
            return _result;
        }

        /// <summary>
        /// Four-value counterpart of LinearInterpolation for the buckling table, whose entries
        /// follow the index order that GetBucklingFailureMode uses. On a miss, each of the four
        /// indexes is interpolated separately between the same pair of neighbouring keys. An exact
        /// hit returns the list object held in the dictionary, so changing the result changes the
        /// table. A null table gives an empty list.
        /// </summary>
        private List<double> LinearInterpolationBuckling(Dictionary<double, List<double>> Stress,
                                                         double _inputStrain)
        {
            var curvatureInput = _inputStrain;
            List<double> _y1 = new List<double>(4);
            List<double> _y2 = new List<double>(4);
            List<double> _y = new List<double>(4);
            if (Stress != null)
            {
                Stress.TryGetValue(curvatureInput, out _y);
                // TryGetValue sets _y to null on a miss, which triggers interpolation. The list
                // allocated at declaration is replaced by that call.
                if (_y == null)
                {
                    _y = new List<double>(4);
                    double _x1 = Stress.Keys.Where(_relativeStrainKey => _relativeStrainKey < curvatureInput).
                                                 OrderByDescending(_relativeStrainKey => _relativeStrainKey).
                                                 FirstOrDefault();
                    double _x2 = Stress.Keys.Where(_relativeStrainKey => _relativeStrainKey > curvatureInput).
                                                    OrderBy(_relativeStrainKey => _relativeStrainKey).
                                                    FirstOrDefault();
                    // Both neighbour lists must hold at least four values for the indexing below.
                    Stress.TryGetValue(_x1, out _y1);
                    Stress.TryGetValue(_x2, out _y2);
                    _y.Add(CalcLinearInterPolation(_x1
                                                            , _x2
                                                            , _y1[0]
                                                            , _y2[0]
                                                            , curvatureInput));
                    _y.Add(CalcLinearInterPolation(_x1
                                                            , _x2
                                                            , _y1[1]
                                                            , _y2[1]
                                                            , curvatureInput));
                    _y.Add(CalcLinearInterPolation(_x1
                                                            , _x2
                                                            , _y1[2]
                                                            , _y2[2]
                                                            , curvatureInput));
                    _y.Add(CalcLinearInterPolation(_x1
                                                            , _x2
                                                            , _y1[3]
                                                            , _y2[3]
                                                            , curvatureInput));

                }
            }
            return _y;
        }

        #endregion

        /// <summary>
        /// Builds every element's tables and picks its governing stress, processing stiffeners,
        /// then stiffened panels, then hard corners. The CalcStressFor methods read these tables,
        /// so this must run before them.
        /// </summary>
        private void CreateStressRelativeStrainTable()
        {
            foreach (var stiffEle in m_ultimateResidual.StiffenerList)
            {
                //Find property of ordinary stiffener
                var stiffProf = m_sectionModel.StiffenerPropertyList.FirstOrDefault(SP => SP.StiffenerID ==
                        stiffEle.StiffenerInfo.StiffenerId);
                // A missing property only logs an error; the stiffener is still processed, and
                // stiffProf is not used further.
                if (stiffProf == null)
                    Log.Save("HG Ultimate stiffener missing", EnumCategory.Error, EnumPriority.VeryHigh);
                StressStrainforStiffenerByElasto(stiffEle);
                StressStrainforStiffenerByBucklingMode(stiffEle);
                StressStrainforStiffenerByFabrication(stiffEle);

                // Picks the fabrication entry whose largest value is highest. Because the
                // comparison is strict, ties keep the later entry. Aggregate without a seed throws
                // InvalidOperationException on an empty table, and nothing here catches it.
                var _fmod = stiffEle.CalcOutputData.FabricationFailureMode
                .Aggregate((e1, e2) => e1.Value.Max() > e2.Value.Max() ? e1 : e2);
                var _fmods = _fmod.Value;
                // Finds the largest stress by magnitude in the elasto table, together with its
                // strain key.
                var _maxSigma = stiffEle.CalcOutputData.RelativeStrainStressDictionary
                                 .Aggregate((p1, p2) => Math.Abs(p1.Value) > Math.Abs(p2.Value) ? p1 : p2);
                var _minSigam = Math.Min(_fmods[0], Math.Min(_fmods[1],
                                         Math.Max(_fmods[2], _fmods[3])));
                // Buckling governs when the elasto peak exceeds the buckling limit. For example, a
                // peak of 315 against a limit of 200 stores SigmaE 200, that entry's key in MaxYD
                // and the mode from GetBucklingFailureMode. Otherwise the elasto peak and its key
                // are stored with the collapse label.
                if (Math.Abs(_maxSigma.Value) > _minSigam)
                {
                    stiffEle.CalcOutputData.SigmaE = _minSigam;
                    stiffEle.CalcOutputData.MaxYD = _fmod.Key;
                    stiffEle.CalcOutputData.FailureMode = GetBucklingFailureMode(_fmod.Value, _minSigam);
                }
                else
                {
                    stiffEle.CalcOutputData.SigmaE = _maxSigma.Value;
                    stiffEle.CalcOutputData.MaxYD = _maxSigma.Key;
                    stiffEle.CalcOutputData.FailureMode = "Elasto-platic collapse";
                }

            }
            foreach (var sp in m_ultimateResidual.StiffenedPanelList)
            {
                StressStrainforStiffPlateByElasto(sp);
                StressStrainforStiffPlateByBucklingMode(sp);
                StressStrainforStiffPlateByFabrication(sp);
                // Panel fabrication values are single numbers, so the entry with the largest value
                // is chosen directly. An empty table throws here in the same way as for
                // stiffeners.
                var _maxFailureStress = sp.CalcOutputData.FabricationFailureMode.Aggregate((p1, p2) => p1.Value > p2.Value ? p1 : p2);
                var _maxRelativeStress = sp.CalcOutputData.RelativeStrainStressDictionary.Aggregate((p1, p2) => Math.Abs(p1.Value) > Math.Abs(p2.Value) ? p1 : p2);

                // Same rule as for stiffeners, but without a failure mode name: the fabrication
                // peak governs only when the elasto peak's magnitude is larger.
                if (Math.Abs(_maxRelativeStress.Value) > _maxFailureStress.Value)
                {
                    sp.CalcOutputData.SigmaE = _maxFailureStress.Value;
                    sp.CalcOutputData.MaxYD = _maxFailureStress.Key;
                }
                else
                {
                    sp.CalcOutputData.SigmaE = _maxRelativeStress.Value;
                    sp.CalcOutputData.MaxYD = _maxRelativeStress.Key;
                }
            }

            foreach (var hc in m_ultimateResidual.HardCornerList)
            {
                // Hard corners get only the elasto table, and CreateCalcResultOnHardCorner runs
                // after it is filled.
                StressStrainforHardCornerByElasto(hc);
                CreateCalcResultOnHardCorner(hc);
            }
        }
    }
}
