/*
 * Groups sectional results for a cross-section: two collections, one of per-strake rows and one of
 * per-stiffener rows, and nine nullable section-level values such as section area and totals. The
 * constructor leaves both collections null and registers each scalar through the base item with a
 * key, the shared ValidateData callback, a label, a unit and the ReadOnlyText input type. Callers
 * fill the collections by assigning them through the properties, and read or replace the scalar
 * wrappers the same way. Nothing in this class computes the totals from the rows.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    public class HGShearSectionalProperties : BaseItem
    {
        #region private data member
        /// <summary>
        /// The collection fields are not registered like the scalars. They are plain references,
        /// set only through their properties.
        /// </summary>
        private ObservableCollectionExtention<HGSStrakeSectionalProperties> m_hgStrkSectionalPpt;
        private ObservableCollectionExtention<HGSStifnrSectionalProperties> m_hgStfnrSectionalPpt;
        private NDataAttribute<double> m_sectionArea;
        private NDataAttribute<double> m_zN50;
        private NDataAttribute<double> m_iyN50;

        /// <summary>
        /// The stiffener-side and strake-side totals are separate wrappers. This class does not
        /// link them to the contents of either collection.
        /// </summary>
        private NDataAttribute<double> m_totalAreaStfnr;
        private NDataAttribute<double> m_totalAreaToCentriod;
        private NDataAttribute<double> m_totalAreaToCentriod2;

        private NDataAttribute<double> m_totalAreaStrake;
        private NDataAttribute<double> m_totalIyStrake;
        private NDataAttribute<double> m_totalSmStrake;

        #endregion

        #region constructor/destructor
        public HGShearSectionalProperties()
        {

            // Both collections start null rather than empty. Any code that enumerates
            // HgStrkSectionalPpt or HgStfnrSectionalPpt must assign them first or check for null,
            // otherwise foreach throws NullReferenceException.
            this.m_hgStrkSectionalPpt = null;
            this.m_hgStfnrSectionalPpt = null;

            // SectionArea, ZN50 and IyN50 are registered with units m2, m and m4. The strake row
            // class registers its own IyN50 key on a separate object, so the two values are stored
            // independently.
            this.m_sectionArea = this.RegisterNewNullProperty<double>("SectionArea", this.ValidateData, "Section Area", "m2", EnumInputType.ReadOnlyText);
            this.m_zN50 = this.RegisterNewNullProperty<double>("ZN50", this.ValidateData, "Z N50", "m", EnumInputType.ReadOnlyText);
            this.m_iyN50 = this.RegisterNewNullProperty<double>("IyN50", this.ValidateData, "Iy N50", "m4", EnumInputType.ReadOnlyText);

            this.m_totalAreaStfnr = this.RegisterNewNullProperty<double>("TotalAreaStfnr", this.ValidateData, "Total Area Stfnr", "m2", EnumInputType.ReadOnlyText);
            this.m_totalAreaToCentriod = this.RegisterNewNullProperty<double>("TotalAreaToCentriod", this.ValidateData, "Total Area To Centriod", "m2", EnumInputType.ReadOnlyText);
            this.m_totalAreaToCentriod2 = this.RegisterNewNullProperty<double>("TotalAreaToCentriod2", this.ValidateData, "Total Area To Centriod2 ", "m2", EnumInputType.ReadOnlyText);

            this.m_totalAreaStrake = this.RegisterNewNullProperty<double>("TotalAreaStrake", this.ValidateData, "Total Area Strake", "m2", EnumInputType.ReadOnlyText);
            this.m_totalIyStrake = this.RegisterNewNullProperty<double>("TotalIyStrake", this.ValidateData, "Total Iy Strake", "m2", EnumInputType.ReadOnlyText);
            this.m_totalSmStrake = this.RegisterNewNullProperty<double>("TotalSmStrake", this.ValidateData, "Total Sm Strake", "m2", EnumInputType.ReadOnlyText);

        }

        #endregion

        #region public properies
        /// <summary>
        /// Assigning a new collection replaces the reference outright, and the previous collection
        /// object is simply dropped from this item.
        /// </summary>
        public ObservableCollectionExtention<HGSStrakeSectionalProperties> HgStrkSectionalPpt
        {
            get => m_hgStrkSectionalPpt;
            set => m_hgStrkSectionalPpt = value;
        }
        public ObservableCollectionExtention<HGSStifnrSectionalProperties> HgStfnrSectionalPpt
        {
            get => m_hgStfnrSectionalPpt;
            set => m_hgStfnrSectionalPpt = value;
        }

        /// <summary>
        /// As with the collections, setters swap the wrapper object itself.
        /// </summary>
        public NDataAttribute<double> SectionArea
        {
            get => m_sectionArea;
            set => m_sectionArea = value;
        }

        public NDataAttribute<double> ZN50
        {
            get => m_zN50;
            set => m_zN50 = value;
        }

        public NDataAttribute<double> IyN50
        {
            get => m_iyN50;
            set => m_iyN50 = value;
        }

        public NDataAttribute<double> TotalAreaStfnr
        {
            get => m_totalAreaStfnr;
            set => m_totalAreaStfnr = value;
        }

        public NDataAttribute<double> TotalAreaToCentriod
        {
            get => m_totalAreaToCentriod;
            set => m_totalAreaToCentriod = value;
        }

        public NDataAttribute<double> TotalAreaToCentriod2
        {
            get => m_totalAreaToCentriod2;
            set => m_totalAreaToCentriod2 = value;
        }

        public NDataAttribute<double> TotalAreaStrake
        {
            get => m_totalAreaStrake;
            set => m_totalAreaStrake = value;
        }

        public NDataAttribute<double> TotalIyStrake
        {
            get => m_totalIyStrake;
            set => m_totalIyStrake = value;
        }

        public NDataAttribute<double> TotalSmStrake
        {
            get => m_totalSmStrake;
            set => m_totalSmStrake = value;
        }
        #endregion
    }
}
