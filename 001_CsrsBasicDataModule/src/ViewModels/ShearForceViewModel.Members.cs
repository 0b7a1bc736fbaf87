namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the shear force view model that it calls and does not declare; each does the
    /// step that the loads module's copy of this screen (Csrs.LoadsModule) does at the same place.
    /// </summary>
    public partial class ShearForceViewModel
    {
        /// <summary>
        /// Not 0 while the grid copies rows: the row listener then stays attached when the screen is left.
        /// </summary>
        public int IsCopyButtonClicked { get; set; }

        /// <summary>
        /// The view's check after a permissible cell is edited: the rows are checked and the charts
        /// drawn again when the frame lies in the frame table.
        /// </summary>
        public void Audit(int frameNo)
        {
            CreateTwoDGraph(frameNo);
        }

        /// <summary>
        /// True while a row edit is handled: checking the rows notifies the values that get an
        /// error again, which is no new edit.
        /// </summary>
        private bool m_handlingRowEdit;

        /// <summary>
        /// A value of a permissible row was changed: the rows are checked and the charts drawn again.
        /// </summary>
        private void Item_PropertyChanged(object sender, Csrs.Common.StructuralObjects.NotifyCollectionChangeEventArgs e)
        {
            if (m_handlingRowEdit)
            {
                return;
            }
            m_handlingRowEdit = true;
            try
            {
                OnRowEdited(sender, e);
            }
            finally
            {
                m_handlingRowEdit = false;
            }
        }

        /// <summary>
        /// Sets up the models, the chart series and the commands of the screen.
        /// </summary>
        private void CreateUnityControls()
        {
            Initialize();
        }

        /// <summary>
        /// Keeps the permissible rows that hold values: the empty rows are pruned, one row staying for input.
        /// </summary>
        private void SaveFieldValues()
        {
            CheckAndRemoveEmptyRows();
        }

        /// <summary>
        /// Carries what the earlier basic data screens changed into this one: the shear force rules
        /// run again and the totals of the scenario shown are rebuilt.
        /// </summary>
        private void AutoPropogate()
        {
            LoadTotalShearForce();
            CreateTSFItems();
        }

        /// <summary>The task opens the screen already loaded: it takes what the earlier screens changed.</summary>
        public void RefreshData()
        {
            AutoPropogate();
        }

        /// <summary>
        /// The task opens the screen not yet loaded. The still water shear forces rest on the ship's weight and buoyancy
        /// along the frame table: for a load screen (true) that holds no totals yet while the frame table has frames,
        /// they are worked out, and the screen is left unsaved so that the project saves them.
        /// </summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            if (isLoadScreen && TSFItems.Count == 0 && FMModel?.FrameLocation?.Count > 0)
            {
                AutoPropogate();
                IsDirty = true;
            }
        }
    }
}
