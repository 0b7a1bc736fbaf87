/*
 * Frees the native blocks behind the LDCS wrapper objects. Each finalizer calls Dispose(false),
 * and each class supplies hooks that pass its pointer to Module1.delete with a byte count and then
 * set the pointer to null. Most wrappers use a fixed byte count for their native type. TankInfoM
 * instead allocates its block in its constructor and sizes both the allocation and the delete with
 * sizeof(TankInfo).
 */
using System;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    // Release of the native LDCS objects the wrappers own. Explicit disposal and the finalizer both
    // free the native block (with the size it was allocated with) and clear the pointer, so a
    // second release does nothing.

    public unsafe partial class GUILoadPatternM
    {
        ~GUILoadPatternM() { Dispose(false); }
        private void OnDispose() { OnFinalize(); }
        private void OnFinalize()
        {
            // 256 is the fixed byte count this wrapper passes for its native load-pattern block;
            // each class below passes its own count.
            Module1.delete(m_GUILoadPattern, 256ul);
            m_GUILoadPattern = null;
        }
    }

    public unsafe partial class LDCSShipProjectM
    {
        ~LDCSShipProjectM() { Dispose(false); }
        private void OnDispose() { OnFinalize(); }
        private void OnFinalize()
        {
            Module1.delete(m_shipProject, 128ul);
            m_shipProject = null;
        }
    }

    public unsafe partial class LoadCaseDataM
    {
        ~LoadCaseDataM() { Dispose(false); }
        private void OnDispose() { OnFinalize(); }
        private void OnFinalize()
        {
            Module1.delete(m_loadCaseData, 320ul);
            m_loadCaseData = null;
        }
    }

    public unsafe partial class LDCSTankDefM
    {
        ~LDCSTankDefM() { Dispose(false); }
        private void OnDisposing() { OnDisposingDestructor(); }
        private void OnDisposingDestructor()
        {
            Module1.delete(m_tankDef, 200ul);
            m_tankDef = null;
        }
    }

    public unsafe partial class ModelPatternsM
    {
        ~ModelPatternsM() { Dispose(false); }
        private void OnDisposing() { OnDisposingDestructor(); }
        private void OnDisposingDestructor()
        {
            Module1.delete(m_modelPatterns, 48ul);
            m_modelPatterns = null;
        }
    }

    public unsafe partial class TankInfoM
    {
        public TankInfoM()
        {
            // Sizing by sizeof here and in ReleaseNativeResources keeps allocation and release in
            // step if the native struct changes size.
            m_tankInfo = (TORNENO.RuleEngine.LDCS.TankInfo*)Module1.@new((ulong)sizeof(TORNENO.RuleEngine.LDCS.TankInfo));
            // The managed data-model companion is created alongside the native block and lives
            // until the managed release drops it.
            m_TankInfo = new Csrs.DataModelEntities.Model.TankInfo();
        }

        ~TankInfoM() { Dispose(false); }

        /// <summary>The finalizer is suppressed after an explicit Dispose, so the native block goes too.</summary>
        private void ReleaseManagedResources()
        {
            // Dropping the data-model reference first leaves it to the GC; the native block is
            // then freed in the same call.
            m_TankInfo = null;
            ReleaseNativeResources();
        }

        private void ReleaseNativeResources()
        {
            Module1.delete(m_tankInfo, (ulong)sizeof(TORNENO.RuleEngine.LDCS.TankInfo));
            m_tankInfo = null;
        }
    }

    // These wrappers allocate no native object; their hooks only drop the pointer.
    public unsafe partial class DACLDCSHelperM
    {
        /// <summary>
        /// Both the dispose hook and the finalizer hook only null the pointer, because this wrapper
        /// has no native block of its own to free.
        /// </summary>
        private void OnDisposing() { m_DACLDCSHelper = null; }
        private void OnDisposingDestructor() { m_DACLDCSHelper = null; }
    }

    public unsafe partial class PatternFilterM
    {
        private void OnDisposing() { m_patternFilter = null; }
        private void OnDisposingDestructor() { m_patternFilter = null; }
    }

    public unsafe partial class UpdateKrGmDraughtM
    {
        private void OnDispose() { m_updateKrGmDraught = null; }
        private void OnFinalize() { m_updateKrGmDraught = null; }
    }

    public unsafe partial class LdcsTankDataM
    {
        private void OnDispose() { m_ldcsTankData = null; }
        private void OnFinalize() { m_ldcsTankData = null; }
    }
}
