/*
 * Chooses which minimum local-scantling check to run for one EPP item under a given load set,
 * using the EPP's strake material, section, coupling flag and thicknesses. The constructor stores
 * the hull girder loads, load set, EPP model and target scantling. Calculate then fills the
 * stiffener TCE table first and branches on plating type and load set id, passing the stored
 * LocalScantling to the chosen calculation.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This calculator is for EPP On Deck and EPP Under Deck.
    /// </summary>
    public partial class LocalScantlingEppCalculator : ADataModelRuleCalculator, ILocalScantlingCalculator
    {
        private LocalScantling m_currentLocalScantling;
        private HullGirderLoads m_hGLoads;
        private LoadSet m_currentLoadSet;
        private EPPModel m_currentEpp;

        /// <summary>
        /// Stores each argument in its property without checks, so a null EPP or load set only
        /// shows up when Calculate dereferences it.
        /// </summary>
        public LocalScantlingEppCalculator(HullGirderLoads hgLoads, LoadSet loadSet, EPPModel epp, LocalScantling localScantling)
        {
            HGLoads = hgLoads;
            CurrentLoadSet = loadSet;
            CurrentEpp = epp;
            CurrentLocalScantling = localScantling;
        }
        #region Properties
        public HullGirderLoads HGLoads
        {
            get { return m_hGLoads; }

            set { m_hGLoads = value; }
        }
        public LoadSet CurrentLoadSet
        {
            get { return m_currentLoadSet; }

            set { m_currentLoadSet = value; }
        }

        private EPPModel CurrentEpp
        {
            get { return m_currentEpp; }

            set { m_currentEpp = value; }
        }
        
        private LocalScantling CurrentLocalScantling
        {
            get { return m_currentLocalScantling; }

            set { m_currentLocalScantling = value; }
        }
        #endregion

        #region Public methods

        public override void Calculate(IntermediateLocalScantling intermediateLocalScantling)
        {
            // The strake material is read once here; it feeds the TCE table lookup and supplies
            // the sigma material factor passed to each branch.
            MaterialModel currentmaterial = CurrentEpp.Strake.StrakeMaterial;
            // Runs before any branch, so the table is filled even when no minimum dimension check
            // applies.
            this.CallStiffenerTceTable(currentmaterial, intermediateLocalScantling);

            if (CurrentEpp.PlatingType == StiffenerPlatingTypes.Stiffener)
            {
                // Only the two extreme scantling load set ids take the full flange breadth
                // calculation, which also needs the load id, the minimum effective shear area of
                // plating and the precalculated web depth. Any other load set falls through to the
                // simpler stiffener check below.
                if (CurrentLoadSet.Load.Id == (int)EnumLoadSetId.ExtremeScantling || CurrentLoadSet.Load.Id == (int)EnumLoadSetId.ExtremeScantlingAllDepthsGTTo15MetersGTTo0_05DPlusPointEightyGT)
                {
                    this.CalculateMinimumFlangeBreadth(
                            CurrentLocalScantling,
                            CurrentLoadSet.Load.Id,
                            CurrentEpp.Strake.StrakeMaterial,
                            CurrentEpp.Strake.Section,
                            CurrentEpp.IntermediateShearAreas.MinimumEffectiveShearAreaOfPlating_cm2,
                            CurrentEpp.CouplingIsAvailable,
                            CurrentEpp.PrecalculatedWebDepth_mm,
                            CurrentEpp.ShellThickness_mm,
                            currentmaterial.Sigma_material_factor);
                    // Returning here keeps a stiffener from reaching the shell plating test
                    // further down.
                    return;
                }
                this.CalculateMinimumStiffenerFlangeBreadth(
                    CurrentLocalScantling,
                    CurrentEpp.Strake.Section,
                    currentmaterial.Sigma_material_factor,
                    CurrentEpp.CouplingIsAvailable,
                    CurrentEpp.ShellThickness_mm);
                return;
            }
            // Shell plating on a DeckSheer strake, and any plating type other than these two, gets
            // no thickness check, leaving only the TCE table results.
            if (CurrentEpp.PlatingType == StiffenerPlatingTypes.ShellPlating && CurrentEpp.Strake.StrakeType != StrakeTypes.DeckSheer)
            {
                this.CalculateMinimumDeckPlatingThickness(
                    CurrentLocalScantling,
                    CurrentEpp.Strake.Section,
                    currentmaterial.Sigma_material_factor,
                    CurrentEpp.CouplingIsAvailable);
            }
        }
        #endregion
    }
}
