/*
 * Holds one panel's shear stress check for a single design load scenario; ShearInformation keeps
 * one per scenario in its ShearStressModel dictionary. Each value is a nullable attribute made
 * through BaseItem's RegisterNewNullProperty with a property name, the ValidateData check, a
 * display label and a unit. The alias properties at the end return the very same attribute objects
 * under the names other calculators and the report use, so a value written through one name is
 * read back through any other.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class ShearStress:BaseItem
    {
        /// <summary>
        /// Permissible shear stress
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_tauhPerm;
        /// <summary>
        /// Effective thickness
        /// </summary>
        private Common.Base.NDataAttribute<double> m_effectiveThickness;
        /// <summary>
        /// Stresses at the panel's two ends, paired like ShearInformation's StartShear and
        /// EndShear; both are registered in N/mm2.
        /// </summary>
        private Common.Base.NDataAttribute<double> m_startShearStress;
        private Common.Base.NDataAttribute<double> m_endShearStress;
        /// <summary>
        /// Shear Capacity
        /// </summary>
        private Common.Base.NDataAttribute<double> m_shearCapacity;
        private Common.Base.NDataAttribute<double> m_maxShearStres;
        //coefficient k value

        private Common.Base.NDataAttribute<double> m_k;

        public ShearStress()
        {
            m_tauhPerm = RegisterNewNullProperty<double>("TauhPerm", ValidateData, "Permissible shear stress, τperm", "N/mm2");
            //effective thickness  EffectiveThickness
            m_effectiveThickness = RegisterNewNullProperty<double>("EffectiveThickness", ValidateData, "Net thickness of plate", "mm");
            m_startShearStress = RegisterNewNullProperty<double>("StartShearStress", ValidateData, "Start Shear Stress", "N/mm2");          
            m_endShearStress = RegisterNewNullProperty<double>("EndShearStress", ValidateData, "End Shear Stress", "N/mm2");
            m_shearCapacity = RegisterNewNullProperty<double>("ShearCapacity", ValidateData, "Shear Capacity", "N/mm2");
            // The registered name keeps the spelling "MaxShearStres"; the MaxShearStress and
            // MaxShearStrs aliases below return this same attribute.
            m_maxShearStres = RegisterNewNullProperty<double>("MaxShearStres", ValidateData, "Max ShearStres", "N/mm2");
            // K is dimensionless, so it is registered with "-" as its unit; MaterialFactor returns
            // it.
            m_k= RegisterNewNullProperty<double>("K", ValidateData, "Coefficient ,k", "-");
        }
        /// <summary>
        /// End point of shear stress 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> EndShearStress
        {
            get { return m_endShearStress; }
            // Setting replaces the whole attribute object. The aliases read the field on every
            // access, so they follow the new object, but any caller still holding the old one
            // keeps it.
            set { m_endShearStress = value; }
        }
        /// <summary>
        /// Effective thickness 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> EffectiveThickness
        {
            get { return m_effectiveThickness; }
            set { m_effectiveThickness = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> StartShearStress
        {
            get { return m_startShearStress; }
            set { m_startShearStress = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> ShearCapacity
        {
            get { return m_shearCapacity; }
            set { m_shearCapacity = value; }
        }
        /// <summary>
        /// Shear stress value at given point 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> MaxShearStres
        {
            get { return m_maxShearStres; }
            set { m_maxShearStres = value; }
        }

        /// <summary>
        /// Permissible shear stress 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> TauhPerm
        {
            get { return m_tauhPerm; }
            set { m_tauhPerm = value; }
        }

        public Csrs.Common.Base.NDataAttribute<double> K
        {
            get { return m_k; }
            set { m_k = value; }
        }
        // The names the hull girder shear assessment's panel calculator writes: the capacity, the
        // net thickness, the largest stress, the material factor k and the shear buckling factor.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> ShearStressCapacity => ShearCapacity;
        /// <summary>
        /// The aliases are getter-only and return the attribute itself, so callers change a value
        /// by setting its Value rather than by assigning the alias.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> PlateThickness => EffectiveThickness;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MaxShearStress => MaxShearStres;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MaterialFactor => K;
        /// <summary>
        /// Unlike the other values, KsValue is not registered in the constructor and carries no
        /// JsonIgnore. It starts as an empty NDataAttribute and is serialized under its own name.
        /// </summary>
        public NDataAttribute<double> KsValue { get; set; } = new NDataAttribute<double>();
        // The names the shear flow calculator's report reads: the stresses and the permissible shear stress.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> StartShrStrs => StartShearStress;
        /// <summary>
        /// JsonIgnore on every alias keeps each value serialized once, under its main property's
        /// name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EndShrStrs => EndShearStress;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MaxShearStrs => MaxShearStres;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> PermissibleShearStress => TauhPerm;
    }
}
