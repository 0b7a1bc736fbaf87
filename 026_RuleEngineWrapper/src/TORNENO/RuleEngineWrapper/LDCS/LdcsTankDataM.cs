/*
 * Mirrors one tank's cargo and ballast state between public fields and a managed data-model
 * object, and exposes a native pointer through GetNative. Both conversions dereference the data
 * model, so SetDataModel must supply it first. LoadCaseDataM does this for each tank before
 * calling ConvertFromDataModel. Disposal routes to OnDispose or OnFinalize depending on whether it
 * is explicit.
 */
using System;

using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using TORNENO.RuleEngine.LDCS;


using TORNENO.RuleEngine;

using Csrs.DataModelEntities.Model;

namespace TORNENO.RuleEngineWrapper.LDCS{
    public partial class LdcsTankDataM : IDisposable
    {
        public int tank_id;
        public float cargoMass;
        public float cargoDensity;
        public bool isCargo;
        public bool isCargoBallast;

        public int CargoLoadStatus;

        public bool isBallast;
        public bool isForePeak;
        public bool isSlop;

        public bool isBallastEmpty;
        private unsafe TORNENO.RuleEngine.LDCS.LdcsTankData* m_ldcsTankData;
        /// <summary>
        /// Target of ConvertToDataModel and source of ConvertFromDataModel.
        /// </summary>
        private Csrs.DataModelEntities.Model.LdcsTankData m_LDCSTankData;


        // Methods
        public unsafe TORNENO.RuleEngine.LDCS.LdcsTankData* GetNative()
        {
            return this.m_ldcsTankData;
        }
        public int ConvertToDataModel()
        {
            // Values are copied unchanged in both directions, with no rounding, unlike the
            // load-pattern floats.
            m_LDCSTankData.TankId = tank_id;
            m_LDCSTankData.CargoMass = cargoMass;
            m_LDCSTankData.CargoDensity = cargoDensity;
            m_LDCSTankData.IsCargo = isCargo;
            m_LDCSTankData.IsCargoBallast = isCargoBallast;

            m_LDCSTankData.CargoLoadStatus = CargoLoadStatus;
            
            m_LDCSTankData.IsBallast = isBallast;
            m_LDCSTankData.IsForePeak = isForePeak;
            m_LDCSTankData.IsSlop = isSlop;
            m_LDCSTankData.IsBallastEmpty = isBallastEmpty;

            // KeepAlive keeps the wrapper reachable until the copy finishes, so its finalizer
            // cannot run midway.
            GC.KeepAlive(this);
            return 0;
        }

        public int ConvertFromDataModel()
        {
            tank_id = m_LDCSTankData.TankId;
            cargoMass = m_LDCSTankData.CargoMass;
            cargoDensity = m_LDCSTankData.CargoDensity;
            isCargo = m_LDCSTankData.IsCargo;
            isCargoBallast = m_LDCSTankData.IsCargoBallast;

            CargoLoadStatus = m_LDCSTankData.CargoLoadStatus;

            isBallast = m_LDCSTankData.IsBallast;
            isForePeak = m_LDCSTankData.IsForePeak;
            isSlop = m_LDCSTankData.IsSlop;
            isBallastEmpty = m_LDCSTankData.IsBallastEmpty;

            GC.KeepAlive(this);
            return 0;
        }

        public void SetDataModel(Csrs.DataModelEntities.Model.LdcsTankData lp)
        {
            // The reference is kept, not copied, so ConvertToDataModel writes are visible to
            // whoever else holds lp.
            m_LDCSTankData = lp;

        }

        public Csrs.DataModelEntities.Model.LdcsTankData GetDataModel()
        {
            return m_LDCSTankData;

        }

        // Destructor
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }

        public void Dispose()
        {
            // Passing true selects OnDispose; SuppressFinalize then keeps OnFinalize from running
            // later.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
