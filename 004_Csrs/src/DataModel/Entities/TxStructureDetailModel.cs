/*
 * Holds detail values tied to a stiffener: its IDs and display ID, a cutout profile ID, an
 * EndConnectionPSMID, and a thickness and material ID pair for the collar plate and for the aft
 * and forward brackets. The constructor delegates to Initilize, which registers all eleven
 * attributes with BaseItem before the object is returned. Each property therefore holds an object
 * from the start unless a caller replaces it. Every registration uses the same argument pattern:
 * null, an empty string, false, null and the Computed input type.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;


namespace Csrs.DataModel.Entities
{
    public class TxStructureDetailModel : BaseItem
    {
        private NDataAttribute<Int32> m_stiffID;
        private NDataAttribute<Int32> m_stiffGroupID;
        private DataAttribute<String> m_stiffDisplayID;
        private NDataAttribute<Int32> m_cutoutProfileID;
        private NDataAttribute<double> m_collarPlateThickness;
        private DataAttribute<int> m_collarPlateMaterialID;
        private NDataAttribute<Int32> m_endConnectionPSMID;
        private NDataAttribute<double> m_aftBracketThickness;
        private DataAttribute<int> m_aftBracketMaterialID;
        private NDataAttribute<double> m_fwdBracketThickness;
        private DataAttribute<int> m_fwdBracketMaterialID;
        public TxStructureDetailModel()
        {
            Initilize();
        }
        public NDataAttribute<Int32> StiffenerID
        {
            set { this.m_stiffID = value; }
            get { return this.m_stiffID; }
        }

        public NDataAttribute<Int32> StiffGroupID
        {
            set { this.m_stiffGroupID = value; }
            get { return this.m_stiffGroupID; }
        }

        public DataAttribute<String> StiffDisplayID
        {
            set { this.m_stiffDisplayID = value; }
            get { return this.m_stiffDisplayID; }
        }

        public NDataAttribute<Int32> CutoutProfileID
        {
            set { this.m_cutoutProfileID = value; }
            get { return this.m_cutoutProfileID; }
        }

        public NDataAttribute<double> CollarPlateThickness
        {
            set { this.m_collarPlateThickness = value; }
            get { return this.m_collarPlateThickness; }
        }

        public DataAttribute<int> CollarPlateMaterialID
        {
            set { this.m_collarPlateMaterialID = value; }
            get { return this.m_collarPlateMaterialID; }
        }

        public NDataAttribute<Int32> EndConnectionPSMID
        {
            set { this.m_endConnectionPSMID = value; }
            get { return this.m_endConnectionPSMID; }
        }

        public NDataAttribute<double> AftBracketThickness
        {
            set { this.m_aftBracketThickness = value; }
            get { return this.m_aftBracketThickness; }
        }

        public DataAttribute<int> AftBracketMaterialID
        {
            set { this.m_aftBracketMaterialID = value; }
            get { return this.m_aftBracketMaterialID; }
        }

        public NDataAttribute<double> FwdBracketThickness
        {
            set { this.m_fwdBracketThickness = value; }
            get { return this.m_fwdBracketThickness; }
        }

        public DataAttribute<int> FwdBracketMaterialID
        {
            set { this.m_fwdBracketMaterialID = value; }
            get { return this.m_fwdBracketMaterialID; }
        }

        /// <summary>
        /// Registers the attributes in the order the fields are declared. It is private and runs
        /// once from the constructor, so a fresh set of registered attributes is only obtained by
        /// creating a new instance.
        /// </summary>
        private void Initilize()
        {
            m_stiffID = base.RegisterNewNullProperty<Int32>("StiffenerID", null, "",false, null, EnumInputType.Computed);
            m_stiffGroupID = base.RegisterNewNullProperty<Int32>("StiffGroupID", null, "", false, null, EnumInputType.Computed);
            // This attribute is registered under the key StiffDisplayGroupID, not StiffDisplayID,
            // so code looking it up by key must use the registered name; every other key here
            // matches its property name.
            m_stiffDisplayID = RegisterNewProperty<String>("StiffDisplayGroupID", null, "", false, null, EnumInputType.Computed);
            m_cutoutProfileID = RegisterNewNullProperty<Int32>("CutoutProfileID", null, "", false, null, EnumInputType.Computed);
            // Each thickness uses NDataAttribute<double> through RegisterNewNullProperty, while
            // its matching material ID uses DataAttribute<int> through RegisterNewProperty; the
            // collar plate, aft bracket and forward bracket all follow this pairing.
            m_collarPlateThickness = base.RegisterNewNullProperty<double>("CollarPlateThickness", null, "", false,null, EnumInputType.Computed);
            m_collarPlateMaterialID = RegisterNewProperty<int>("CollarPlateMaterialID",null,"",false,null, EnumInputType.Computed);
            m_endConnectionPSMID = base.RegisterNewNullProperty<Int32>("EndConnectionPSMID", null, "",false, null, EnumInputType.Computed);
            m_aftBracketThickness = base.RegisterNewNullProperty<double>("AftBracketThickness", null, "",false, null, EnumInputType.Computed);
            m_aftBracketMaterialID = RegisterNewProperty<int>("AftBracketMaterialID",null,"", false,null, EnumInputType.Computed);
            m_fwdBracketThickness = base.RegisterNewNullProperty<double>("FwdBracketThickness",null, "",false, null, EnumInputType.Computed);
            m_fwdBracketMaterialID = RegisterNewProperty<int>("FwdBracketMaterialID", null, "", false, null, EnumInputType.Computed);
        }
    }
}
