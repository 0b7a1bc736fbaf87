/*
 * Reads resource texts through CsrsFrameworkHelper, whose lookups go through an IResourceProvider
 * taken from the application's container. The shipped resource sets are also checked by loading
 * them directly with ResourceManager. A static constructor registers the provider before any test
 * runs, and reflection over the resources assembly checks that the generated string accessors find
 * their keys.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// Part 016: the resource strings the program loads, read through CsrsFrameworkHelper and
    /// the resource provider of Csrs.Common.
    /// </summary>
    public class ResourcesTests
    {
        /// <summary>
        /// Runs once, before the first test of the class touches the helper. The registration is
        /// skipped when IResourceProvider is already registered, so setup done elsewhere is left as
        /// it is.
        /// </summary>
        static ResourcesTests()
        {
            // CsrsFrameworkHelper resolves IResourceProvider from the application's container;
            // the provider class is internal to Csrs.Common.
            IUnityContainer container = UnityInitializer.GetContainer();
            if (!container.IsRegistered<IResourceProvider>())
            {
                // The provider type is looked up by its full name in the helper's assembly because
                // it is internal.
                container.RegisterType(typeof(IResourceProvider),
                    typeof(CsrsFrameworkHelper).Assembly.GetType("Csrs.Common.CsrsResourceProvider"));
            }
        }

        [Fact]
        public void MessagesAndNamesComeBackAsShippedText()
        {
            // Error and exception codes come back as the codes themselves, while display names and
            // localized descriptions come from the named resource set.
            Assert.Equal("G0006", CsrsFrameworkHelper.GetErrorMessage(UIErrors.MandatoryField));
            Assert.Equal("PFE0008", CsrsFrameworkHelper.GetExceptionErrorMessage(ExceptionConstants.ImportingGroups));
            Assert.Equal("Material Name", CsrsFrameworkHelper.GetDisplayName("Material_Name", "Csrs.Resources.Materials"));
            Assert.Equal("SRefPoint", CsrsFrameworkHelper.GetDisplayName(UIDisplayNames.SameRefPointTitle));
            Assert.Equal("CSRS.LoadsModule.dll", CsrsFrameworkHelper.GetLocalizedDescription("LoadsModule", "Csrs.Resources.ModulesName"));
            Assert.Equal("Seagoing", CsrsFrameworkHelper.GetLocalizedDescription("ExtremeSeaLoad", "Csrs.Resources.Enumerations"));

            // A missing key gives what the callers expect.
            Assert.Null(CsrsFrameworkHelper.GetErrorMessage("NoSuchCode"));
            // Unknown codes and descriptions give null, but GetDisplayName gives an empty string
            // instead.
            Assert.Null(CsrsFrameworkHelper.GetExceptionErrorMessage("NoSuchCode"));
            Assert.Equal(string.Empty, CsrsFrameworkHelper.GetDisplayName("NoSuchKey"));
            Assert.Null(CsrsFrameworkHelper.GetLocalizedDescription("NoSuchKey", "Csrs.Resources.Draught"));
        }

        [Fact]
        public void ResourceSetsWithoutClassAreShipped()
        {
            // Sets loaded only by name; one that is not embedded throws
            // MissingManifestResourceException here.
            string[] names = { "Confirmations", "Enumerations", "RuleSymbols", "BulkHeadFrameTable", "ShearForce",
                "BendingMoment", "Draught", "PrincipleParticulars", "TxSectionInfo", "SteelCoil", "CargoTankAndCargoHold",
                "BulkheadInformation", "FrameTable", "WebFrameTable", "ProjectSetup", "StructureInformation",
                "HullGirderAssessment", "AssessmentTaskPane", "LocalScantlingAssessment", "UltimateAssessment",
                "ResidualAssessment", "EnforcedBoundaryConditions", "Application", "Views_Strings" };
            Assembly resources = typeof(Csrs.Resources.Errors).Assembly;
            foreach (string name in names)
            {
                // The set is read for the invariant culture with createIfNotExists true and
                // tryParents false, so no parent-culture fallback can stand in for a missing set.
                Assert.NotNull(new ResourceManager("Csrs.Resources." + name, resources).GetResourceSet(
                    System.Globalization.CultureInfo.InvariantCulture, true, false));
            }
            // The SteelCoil set stores "Steel_Coil" with its own key as the text.
            Assert.Equal("Steel_Coil", CsrsFrameworkHelper.GetLocalizedDescription("Steel_Coil", "Csrs.Resources.SteelCoil"));
        }

        [Fact]
        public void EveryDesignerStringHasItsKey()
        {
            // Takes every top-level type in the Csrs.Resources namespace, reads each static string
            // property, and lists those returning null, which are accessors whose key the resource
            // set lacks.
            var missing = typeof(Csrs.Resources.Errors).Assembly.GetTypes()
                .Where(t => t.Namespace == "Csrs.Resources" && !t.IsNested)
                .SelectMany(t => t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) == null)
                .Select(p => p.DeclaringType.Name + "." + p.Name)
                .ToList();
            Assert.Empty(missing);
            // The LoadCaseControl Resource class falls outside the types the scan above takes, so
            // its ResourceManager base name is checked here.
            Assert.Equal("Csrs.Resources.LoadCaseControl", Csrs.Resources.LoadCaseControl.Resource.ResourceManager.BaseName);
        }
    }
}
