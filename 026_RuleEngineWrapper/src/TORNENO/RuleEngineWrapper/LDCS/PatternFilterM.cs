using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    using Csrs.DataModelEntities.Model;

    public unsafe partial class PatternFilterM : IDisposable
    {
        public RequiredFilterM rFilter;
        public OptionalFilterM oFilter;
        /// <summary>
        /// No allocation is shown for this pointer in this class, so GetNative can return null
        /// unless another part of the class sets it.
        /// </summary>
        private unsafe TORNENO.RuleEngine.LDCS.PatternFilter* m_patternFilter;
		private Csrs.DataModelEntities.Model.PatternFilter m_PFilter;
		
        #region Marshalling methods
        public unsafe TORNENO.RuleEngine.LDCS.PatternFilter* GetNative()
        {
            return m_patternFilter;
		}
		#endregion

		#region Conversion methods
		/// <summary>
		/// Both filter wrappers and m_PFilter must be non-null; call ConvertFromDataModel or set
		/// them before converting back.
		/// </summary>
		public Int32 ConvertToDataModel()
		{
			// Children are converted first so the data models read just below carry the current
			// values.
			rFilter.ConvertToDataModel();
			oFilter.ConvertToDataModel();

			RequiredFilter rf = rFilter.GetDataModel();
			m_PFilter.rFilter = rf;

			OptionalFilter opf = oFilter.GetDataModel();
			m_PFilter.oFilter = opf;

			GC.KeepAlive(this);

			return 0;
		}
		/// <summary>
		/// Replaces both filter wrappers with new ones bound to the data model's filters; earlier
		/// wrappers are dropped without being disposed.
		/// </summary>
		public Int32 ConvertFromDataModel()
		{
			rFilter = new RequiredFilterM();
			oFilter = new OptionalFilterM();
			rFilter.SetDataModel(m_PFilter.rFilter);
			oFilter.SetDataModel(m_PFilter.oFilter);
			rFilter.ConvertFromDataModel();
			oFilter.ConvertFromDataModel();

			GC.KeepAlive(this);

			return 0;
		}

		public Csrs.DataModelEntities.Model.PatternFilter GetDataModel()
		{
			return m_PFilter;
		}
		/// <summary>
		/// Stores the reference; later conversions mutate this same object.
		/// </summary>
		public void SetDataModel(Csrs.DataModelEntities.Model.PatternFilter pf)
		{
			m_PFilter = pf;
		}
		#endregion

        #region Dispose Methods
        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// <para>When true, all disposables are disposed in addition to freeing the internal allocations</para>
        /// </summary>
        /// <param name="disposeAll">When true, releases all of the disposable members of this type</param>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
		bool disposeAll)
        {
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
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
