using System;
using System.Collections.Generic;
using System.IO;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Xunit;

namespace Csrs.Tests
{
    public class RuleEngineWrapperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "rew-" + Guid.NewGuid().ToString("N"));

        public RuleEngineWrapperTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MeshQualityCheckReportsCoincidentNodes()
        {
            string nas = Path.Combine(dir, "ship.nas");
            File.WriteAllLines(nas, new[]
            {
                "$ model",
                "GRID,1,,0.0,0.0,0.0",
                "GRID,2,,0.0005,0.0,0.0",
                "GRID    3               1000.0  0.0     0.0",
                "CQUAD4,10,1,1,2,3,1",
            });
            using (var cmd = new ManagedMqcCmd())
            {
                Assert.True(cmd.setNasFile(nas));
                cmd.coinNodeDist(0.001);
                Assert.True(cmd.setRptLoc(Path.Combine(dir, "ship-Mesh Quality Results")));
                Assert.Equal(0, cmd.Execute());
                string report = File.ReadAllText(cmd.rptFile());
                Assert.Contains("Nodes: 3", report);
                Assert.Contains("Elements: 1", report);
                Assert.Contains("Coincident node pairs: 1", report);
            }
        }

        [Fact]
        public void MeshQualityCheckRejectsMissingInputs()
        {
            using (var cmd = new ManagedMqcCmd())
            {
                string err = null;
                Assert.False(cmd.setNasFile("", ref err));
                Assert.False(string.IsNullOrEmpty(err));
                Assert.False(cmd.check(ref err));
                Assert.Equal(1, cmd.Execute());

                string nas = Path.Combine(dir, "a.nas");
                File.WriteAllText(nas, "GRID,1,,0.,0.,0.\n");
                cmd.setNasFile(nas);
                Assert.Equal(2, cmd.Execute());
            }
        }

        [Fact]
        public void RelativeDisplacementNeedsAnOutputFile()
        {
            using (var cmd = new ManagedRelDisp())
            {
                Assert.Equal(1, cmd.Execute());
                string csv = Path.Combine(dir, "model_RelDisp_BH 1.csv");
                cmd.SetOutputFilename(csv);
                Assert.Equal(0, cmd.Execute());
                Assert.True(File.Exists(csv));
            }
        }

        [Fact]
        public void LoadIntegrationCopiesTheLoggingStations()
        {
            var stations = new List<int> { 3, 7 };
            using (var cmd = new MgLoadIntegration())
            {
                Assert.Equal(0, cmd.SetLoggingParams(1, 10, 20, 5, stations, 0));
                stations.Add(9);
                Assert.Equal(new[] { 3, 7 }, cmd.stlist);
                Assert.Equal(0, cmd.Execute());
            }
        }

        [Fact]
        public void CommandsReleaseTheirNativeObjectsOnce()
        {
            var cmds = new ManagedRuleCommand[] { new ManagedNodalForcesMapping(), new ManagedHGDTarget(), new ManagedPressure(), new MgLoadIntegration() };
            foreach (ManagedRuleCommand c in cmds)
            {
                Assert.Equal(0, c.Execute());
                c.Dispose();
                c.Dispose();
            }
        }
    }
}
