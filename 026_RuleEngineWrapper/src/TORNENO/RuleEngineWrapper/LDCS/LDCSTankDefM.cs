/*
 * Holds one tank definition in three forms: the public managed fields, a Csrs data-model
 * LDCSTankDef and a pointer to a native rule-engine LDCSTankDef. ConvertFromDataModel copies the
 * twelve data-model fields into the public fields, and ConvertToDataModel copies them back, so
 * edits to the public fields reach the data model only after ConvertToDataModel runs. SetDataModel
 * changes which data-model object both directions use. The native pointer is set up by the
 * constructor and reached through SetNative and GetNative.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    using Csrs.DataModelEntities.Model;

    public partial class LDCSTankDefM : IDisposable
    {
        public float lmax, lmin, otFrameXlocEngRm;
        public string tankContentType, tankDesignType;
        public int tankID;
        public string tankLocation, tankName, tankPosition;
        public bool isConnected;
        public int connectedTankId;
        public bool isConnectDuplicated;
        /// <summary>
        /// Set by the constructor, and null if the allocation returned null.
        /// </summary>
        private unsafe TORNENO.RuleEngine.LDCS.LDCSTankDef* m_tankDef;
		private Csrs.DataModelEntities.Model.LDCSTankDef m_LDCSTankDef;
		
        #region Marshalling Methods
        public unsafe void SetNative(TORNENO.RuleEngine.LDCS.LDCSTankDef* tdf)
        {
            // The field is passed by value, so m_tankDef keeps pointing at the same native object
            // and Module1.AssignLDCSTankDef gets both it and tdf. KeepAlive keeps this wrapper
            // reachable until the call has returned.
            Module1.AssignLDCSTankDef(m_tankDef, tdf);
            GC.KeepAlive(this);
        }
        public unsafe TORNENO.RuleEngine.LDCS.LDCSTankDef* GetNative()
        {
            return m_tankDef;
        }
        #endregion

        #region Constructor Methods
        public unsafe LDCSTankDefM()
        {
            // This byte count must stay equal to the one passed to Module1.delete below.
            TORNENO.RuleEngine.LDCS.LDCSTankDef* allocated = (TORNENO.RuleEngine.LDCS.LDCSTankDef*)Module1.@new(200ul);
            TORNENO.RuleEngine.LDCS.LDCSTankDef* created;
            bool constructed = false;
            try
            {
                // If ConstructLDCSTankDef throws, constructed stays false, the finally block frees
                // the raw allocation and the exception leaves the constructor. If the allocation
                // returned null, no construction is tried and m_tankDef ends up null.
                created = allocated != null ? Module1.ConstructLDCSTankDef(allocated) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(allocated, 200ul);
                }
            }
            m_tankDef = created;
            // Starts from an empty data model, so both conversion methods can run before any
            // SetDataModel call.
            m_LDCSTankDef = new Csrs.DataModelEntities.Model.LDCSTankDef();
        }
        #endregion

		#region Conversion methods
		public Int32 ConvertToDataModel()
		{
			// Overwrites every field of the current data model; nothing is merged or checked.
			m_LDCSTankDef.lmax = this.lmax;
			m_LDCSTankDef.lmin = this.lmin;
			m_LDCSTankDef.tankContentType = this.tankContentType;
			m_LDCSTankDef.tankDesignType = this.tankDesignType;
			m_LDCSTankDef.otFrameXlocEngRm = this.otFrameXlocEngRm;
			m_LDCSTankDef.tankID = this.tankID;
			m_LDCSTankDef.tankLocation = this.tankLocation;
			m_LDCSTankDef.tankName = this.tankName;
			m_LDCSTankDef.tankPosition = this.tankPosition;
			m_LDCSTankDef.isConnected = this.isConnected;
			m_LDCSTankDef.connectedTankId = this.connectedTankId;
			m_LDCSTankDef.isConnectDuplicated = this.isConnectDuplicated;

			return 0;
		}

		public Int32 ConvertFromDataModel()
		{
			// Throws NullReferenceException if SetDataModel was given null.
			Csrs.DataModelEntities.Model.LDCSTankDef ltd = this.m_LDCSTankDef;
			this.lmax = ltd.lmax;
			this.lmin = ltd.lmin;
			this.tankContentType = ltd.tankContentType;
			this.tankDesignType = ltd.tankDesignType;
			this.otFrameXlocEngRm = ltd.otFrameXlocEngRm;
			this.tankID = ltd.tankID;
			this.tankLocation = ltd.tankLocation;
			this.tankName = ltd.tankName;
			this.tankPosition = ltd.tankPosition;
			this.isConnected = ltd.isConnected;
			this.connectedTankId = ltd.connectedTankId;
			this.isConnectDuplicated = ltd.isConnectDuplicated;

			return 0;
		}

		/// <summary>
		/// Replaces the data model without converting, so call ConvertFromDataModel afterwards to
		/// refresh the public fields.
		/// </summary>
		public void SetDataModel(Csrs.DataModelEntities.Model.LDCSTankDef tdf)
		{
			m_LDCSTankDef = tdf;
		}
		public Csrs.DataModelEntities.Model.LDCSTankDef GetDataModel()
		{
			return m_LDCSTankDef;
		}
		#endregion

        #region Dispose and Finalize Methods
        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// <para>When true, all disposables are disposed in addition to freeing the internal allocations</para>
        /// </summary>
        /// <param name="disposeAll">When true, releases all of the disposable members of this type</param>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeAll)
        {
            // Dispose() passes true, which goes to OnDisposing; false goes to
            // OnDisposingDestructor.
            if (disposeAll)
            {
                OnDisposing();
            }
            else
            {
                OnDisposingDestructor();
            }
        }

        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Stops a finalizer from running the cleanup again after the explicit dispose.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
