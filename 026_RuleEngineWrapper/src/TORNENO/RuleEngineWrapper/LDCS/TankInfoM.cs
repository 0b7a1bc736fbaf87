/*
 * Holds a tank's id, name, content, design and load status as public fields and mirrors them to
 * and from a data-model TankInfo kept in a private field, while also keeping a pointer to a native
 * TankInfo. SetNative hands the stored pointer and a caller's native struct to
 * Module1.CopyTankInfo, and GetNative returns the stored pointer. ConvertToDataModel pushes the
 * public fields into the model and ConvertFromDataModel pulls them back, so a model should be set
 * with SetDataModel before either conversion.
 */
using System;
using TORNENO.RuleEngine.LDCS;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    public unsafe partial class TankInfoM : IDisposable
    {
        public int tankId;
        public string tankName;
        public string tankContent;
        public string tankDesign;
        public int loadStatus;
        private TankInfo* m_tankInfo;
        private Csrs.DataModelEntities.Model.TankInfo m_TankInfo;
        public void SetNative(TankInfo* ti)
        {
            Module1.CopyTankInfo(this.m_tankInfo, ti);
            // Keeps this object reachable until the native copy returns, so it cannot be finalised
            // while that call still uses the pointer.
            System.GC.KeepAlive(this);
        }

        public TankInfo* GetNative()
        {
            return m_tankInfo;
        }

        public int ConvertToDataModel()
        {
            m_TankInfo.tankId = tankId;
            m_TankInfo.tankName = tankName;
            m_TankInfo.tankContent = tankContent;
            m_TankInfo.tankDesign = tankDesign;
            // The cast maps by numeric value, so an int with no matching enum member is still
            // stored without error.
            m_TankInfo.loadStatus = (Csrs.DataModelEntities.Model.ModelEnum.LOADSTATUS)loadStatus;
            // Always returns 0; no failure is reported.
            return 0;
        }
        public int ConvertFromDataModel()
        {
            Csrs.DataModelEntities.Model.TankInfo model = m_TankInfo;
            this.tankId = model.tankId;
            this.tankName = model.tankName;
            this.tankContent = model.tankContent;
            this.tankDesign = model.tankDesign;
            // Converts the enum back to its underlying number, the inverse of the cast in
            // ConvertToDataModel.
            this.loadStatus = (int)model.loadStatus;
            return 0;
        }
        public void SetDataModel(Csrs.DataModelEntities.Model.TankInfo ti)
        {
            m_TankInfo = ti;
        }
        public Csrs.DataModelEntities.Model.TankInfo GetDataModel()
        { return m_TankInfo; }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // With disposing true, managed resources are released first, then native resources
            // (ReleaseManagedResources frees the native block too), before returning. On the false
            // path only native resources are released.
            if (disposing)
            {
                this.ReleaseManagedResources();
                return;
            }
            this.ReleaseNativeResources();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Stops the runtime from finalising this object after an explicit Dispose.
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this); // tells JIT not to call finaliser before here 
        }
    }
}
