/*
 * Extends the strake model for a corrugated bulkhead with a web and two flange sets, P and S, each
 * having a nullable thickness and an integer material. Construction runs the base constructor
 * first, then Initilize registers those six attributes. The collection of corrugation data is a
 * plain field that the constructor leaves null until a caller assigns it.
 */
using Csrs.Common.Base;
using Csrs.Interfaces;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

using Csrs.Common;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    public class CorrBHDStrakeModel : StrakeModel
    {
        public CorrBHDStrakeModel()
            :base()
        {
            this.Initilize();         
        }

        /// <summary>
        /// Thickness attributes are nullable doubles while materials are plain ints; the unit
        /// argument is null here, so the millimetre unit appears only in the display names.
        /// </summary>
        private void Initilize()
        {
            m_webthickness = RegisterNewNullProperty<double>("WebThickness", ValidateData, "Web Thickness(mm)", false, null, EnumInputType.UserInput);
            m_webmaterial = RegisterNewProperty<int>("WebMaterial", ValidateData, "Web Material", false, null, EnumInputType.UserInput);
            m_flgPthickness = RegisterNewNullProperty<double>("FlgPThickness", ValidateData, "Flange(P) Thickness(mm)", false, null, EnumInputType.UserInput);
            m_flgPmaterial = RegisterNewProperty<int>("FlgPMaterial", ValidateData, "Flange(P) Material", false, null, EnumInputType.UserInput);
            m_flgSthickness = RegisterNewNullProperty<double>("FlgSThickness", ValidateData, "Flange(S) Thickness(mm)", false, null, EnumInputType.UserInput);
            m_flgSmaterial = RegisterNewProperty<int>("FlgSMaterial", ValidateData, "Flange(S) Material", false, null, EnumInputType.UserInput);       

        }

        /// <summary>
        /// Unlike the six attributes, this is not registered with the base item; it stays null
        /// until CorrBHdData is set.
        /// </summary>
        private ObservableCollectionExtention<CorrDataModel> m_corrBHdData;

        /// <summary>
        /// Each backing field is filled by Initilize; the setters swap the whole attribute object.
        /// </summary>
        private NDataAttribute<double> m_webthickness;

        public NDataAttribute<double> WebThickness
        {
            get { return m_webthickness; }
            set { m_webthickness = value; }
        }

        private DataAttribute<int> m_webmaterial;

        public DataAttribute<int> WebMaterial
        {
            get { return m_webmaterial; }
            set { m_webmaterial = value; }

        }

        private NDataAttribute<double> m_flgSthickness;

        public NDataAttribute<double> FlgSThickness
        {
            get { return m_flgSthickness; }
            set { m_flgSthickness = value; }
        }

        private DataAttribute<int> m_flgSmaterial;

        public DataAttribute<int> FlgSMaterial
        {
            get { return m_flgSmaterial; }
            set { m_flgSmaterial = value; }

        }

        private NDataAttribute<double> m_flgPthickness;

        public NDataAttribute<double> FlgPThickness
        {
            get { return m_flgPthickness; }
            set { m_flgPthickness = value; }
        }

        private DataAttribute<int> m_flgPmaterial;

        public DataAttribute<int> FlgPMaterial
        {
            get { return m_flgPmaterial; }
            set { m_flgPmaterial = value; }

        }


        public ObservableCollectionExtention<CorrDataModel> CorrBHdData
        {
            get { return m_corrBHdData; }
            set { m_corrBHdData = value; }
        }


    }
}
