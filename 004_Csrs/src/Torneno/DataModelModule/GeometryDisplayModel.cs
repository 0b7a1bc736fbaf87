/*
 * Describes one node of displayed geometry as a BaseItem. Each constructor call registers seven
 * named attributes with the base class: node ID, node type, the X, Y and Z coordinates, radius and
 * an integer intersection geometry, each tied to the ValidateData callback and a unit string. The
 * properties expose those registered DataAttribute objects, and each attribute setter passes the
 * incoming value through ValidateSetValue before SetValue. ConnectionType is held as a plain field
 * outside that registration.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Reflection;

[assembly: AssemblyVersion("0.7.0.15")]

namespace Csrs.DataModelModule
{
    public class GeometryDisplayModel : BaseItem
    {
        private static int ID;

        /// <summary>
        /// Member names become the registered property names through ToString, so renaming a member
        /// changes the key the base class knows that attribute by.
        /// </summary>
        enum PropertyNameEnum { NodeID, NodeType, X, Y, Z, ConnectionType, Radius, IntersectionGeometry }
        /// <summary>
        /// The unit strings given at registration are these member names, "Meter" or "None".
        /// </summary>
        enum UnitSymbolEnum { Meter, None }

        private DataAttribute<int?> nodeID;
        private DataAttribute<string> nodeType;
        private DataAttribute<double?> x;
        private DataAttribute<double?> y;
        private DataAttribute<double?> z;
        /// <summary>
        /// This field is neither registered nor validated, and its setter stores the value
        /// directly.
        /// </summary>
        private ConnectionType connectionType;
        private DataAttribute<double?> radius;
        private DataAttribute<int> intersectionGeometry;

        public GeometryDisplayModel() : base()
        {
            ID++;
            // Registration must happen here, before any property accessor runs, because the
            // accessors dereference these fields.
            nodeID = RegisterNewProperty<int?>(PropertyNameEnum.NodeID.ToString(), ValidateData, UnitSymbolEnum.Meter.ToString());
            nodeType = RegisterNewProperty<string>(PropertyNameEnum.NodeType.ToString(), ValidateData, UnitSymbolEnum.None.ToString());
            x = RegisterNewProperty<double?>(PropertyNameEnum.X.ToString(), ValidateData, UnitSymbolEnum.Meter.ToString());
            y = RegisterNewProperty<double?>(PropertyNameEnum.Y.ToString(), ValidateData, UnitSymbolEnum.Meter.ToString());
            z = RegisterNewProperty<double?>(PropertyNameEnum.Z.ToString(), ValidateData, UnitSymbolEnum.Meter.ToString());
            radius = RegisterNewProperty<double?>(PropertyNameEnum.Radius.ToString(), ValidateData, UnitSymbolEnum.Meter.ToString());
            intersectionGeometry = RegisterNewProperty<int>(PropertyNameEnum.IntersectionGeometry.ToString(), ValidateData, UnitSymbolEnum.None.ToString());
        }

        /// <summary>
        /// node id
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int?> NodeID
        {
            get { return nodeID; }
            // Hands the ValidateSetValue result to SetValue on the existing registered object and
            // does not reassign the field, so a reference taken from the getter stays tied to the
            // registration.
            set { nodeID.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// node type
        /// </summary>
        public Csrs.Common.Base.DataAttribute<string> NodeType
        {
            get { return nodeType; }
            set { nodeType.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// x
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double?> X
        {
            get { return x; }
            set { x.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// y
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double?> Y
        {
            get { return y; }
            set { y.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// z
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double?> Z
        {
            get { return z; }
            set { z.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// connection type
        /// </summary>
        public ConnectionType ConnectionType
        {
            get { return connectionType; }
            // There is no validation step here, unlike the attribute-backed properties.
            set { connectionType = value; }
        }

        /// <summary>
        /// radius
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double?> Radius
        {
            get { return radius; }
            set { radius.SetValue(ValidateSetValue(value)); }
        }

        /// <summary>
        /// intersectionGeometry
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> IntersectionGeometry
        {
            get { return intersectionGeometry; }
            // The attribute is a non-nullable int, so unlike the other numeric attributes it
            // cannot hold null.
            set { intersectionGeometry.SetValue(ValidateSetValue(value)); }
        }
    }
}
