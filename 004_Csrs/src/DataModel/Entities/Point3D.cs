using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.Resources.Validation;
using Csrs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The KnownType entries let serializers resolve Node, Point3D and BaseItem when a Point3D
    /// field holds one of them.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Point3D))]
    [KnownType(typeof(BaseItem))]
    public class Point3D : BaseItem
    {
        NDataAttribute<double> m_x;

        // The coordinates as plain numbers (the deck loading screen's arrow points).
        [Newtonsoft.Json.JsonIgnore] public double XCoord { get => X.Value; set => X.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double YCoord { get => Y.Value; set => Y.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double ZCoord { get => Z.Value; set => Z.Value = value; }
        public NDataAttribute<double> X
        {
            get
            {
                // Each coordinate getter runs CheckDataProperty on its attribute before returning
                // it.
                CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_x, "X");
                return m_x;
            }
            set
            {
                m_x = value;
                OnPropertyChanged(this, "X");
            }
        }
        NDataAttribute<double> m_x_ae;

        /// <summary>Makes the given item the one that holds the point.</summary>
        public void AddContainer(BaseItem container) => Parent = container;
        /// <summary>The identity of the row the point belongs to (a compartment's centre of gravity takes its row's).</summary>
        [Newtonsoft.Json.JsonIgnore] public int Id { get; set; }
        /// <summary>The row the point belongs to, and its longitudinal place from the fore perpendicular.</summary>
        [Newtonsoft.Json.JsonIgnore] public BaseItem BaseModel => Parent;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> LCF { get; } = new NDataAttribute<double>();

        /// <summary>The point's X counted from the AP (the compartment screen keeps it beside X).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> BrowPosX { get; } = new NDataAttribute<double>();

        public NDataAttribute<double> X_AE
        {
            get
            {
                CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_x_ae, "X_AE");
                return m_x_ae;
            }
            set
            {
                m_x_ae = value;
                OnPropertyChanged(this, "X_AE");
            }
        }

        NDataAttribute<double> m_y;

        public NDataAttribute<double> Y
        {
            get
            {
                CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_y, "Y");
                return m_y;
            }
            set
            {
                m_y = value;
                OnPropertyChanged(this, "Y");
            }
        }

        NDataAttribute<double> m_z;

        public NDataAttribute<double> Z
        {
            get
            {
                CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_z, "Z");
                return m_z;
            }
            set
            {
                m_z = value;
                OnPropertyChanged(this, "Z");
            }
        }

        /// <summary>
        /// X, Y and Z are marked as not user input, while X_AE is user input; all four are nullable
        /// and in metres.
        /// </summary>
        public Point3D()
            : base()
        {
            m_x = RegisterNewNullProperty<double>("X", ValidateData, "X", true, "m", EnumInputType.None);
            m_y = RegisterNewNullProperty<double>("Y", ValidateData, "Y", true, "m", EnumInputType.None);
            m_z = RegisterNewNullProperty<double>("Z", ValidateData, "Z", true, "m", EnumInputType.None);
            m_x_ae = RegisterNewNullProperty<double>("X_AE", ValidateData, "X_AE", true, "m", EnumInputType.UserInput);
            // Must run after the attributes are registered, because it reads their Name values.
            AddValidationRules();
        }
        /// <summary>
        /// Builds the identifier from where the point sits: "COG" plus the tag for a compartment
        /// centre of gravity, "3DPTS" plus the container tag, a dot and the tag for a listed
        /// compartment point, otherwise the bare tag.
        /// </summary>
        /// <summary>
        /// The item that holds the point.
        /// </summary>
        private BaseItem Container
        {
            get { return Parent; }
        }

        /// <summary>
        /// The weight at the point.
        /// </summary>
        public DataAttribute<double> W { get; set; } = new DataAttribute<double>();

        /// <summary>The x of the point from the middle of its hold (InternalPressure.HoldInformation).</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> LocalX { get; } = new DataAttribute<double>();

        /// <summary>
        /// The name the point goes by as a column of its holder (its ID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ColumnName
        {
            get { return UniqueID; }
        }

        /// <summary>
        /// True when one of the coordinates holds a value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasValue
        {
            get { return m_x.Nvalue.HasValue || m_y.Nvalue.HasValue || m_z.Nvalue.HasValue; }
        }

        /// <summary>
        /// Clears the coordinates.
        /// </summary>
        public void ResetToEmpty()
        {
            m_x.Nvalue = null;
            m_y.Nvalue = null;
            m_z.Nvalue = null;
        }

        public override string UniqueID
        {
            get
            {
                if (Container is CompartmentInformation)
                {
                    var R = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                    if (R.CompartmentInformationModel.CompInfoColl != null)
                    {
                        // The centre-of-gravity check runs first, so a point that is both a centre
                        // of gravity and in a point list gets the "COG" form.
                        if (R.CompartmentInformationModel.CompInfoColl.Any(C => C.COG != null && C.COG == this))

                            return "COG" + base.UniqueID;

                        else if (R.CompartmentInformationModel.CompInfoColl.Any(C => C.ThreeDPoints != null && C.ThreeDPoints.Any(T => T != null && T == this)))
                            return $"3DPTS{(Container as CompartmentInformation).UniqueID}."  + base.UniqueID;

                        // Reached when the container is a compartment but no compartment refers to
                        // this point.
                        return base.UniqueID;
                    }

                }
                return base.UniqueID;
            }
        }
        private void AddValidationRules()
        {
            // Groups X, Y and Z into one validation rule set; X_AE is not part of it.
            AddGroupOfDependents(new string[] { m_x.Name, m_y.Name, m_z.Name });

        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // ErrorInfo is passed by value into this method, so an error built by ValidateProperty
            // does not reach ValidateData here.
            ValidateProperty(key, GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }
        /// <summary>
        /// Builds a row-based error for points inside a compartment; the row is the position in the
        /// compartment's point list plus one.
        /// </summary>
        private void ValidateProperty(string key, IDataAttribute _attribute, ref CsrsValidationError ErrorInfo)
        {
            string rule = "N0000";
            Nullable<int> rowIndex=0;
            var msg = string.Empty;
            if (this.Container != null)
            {
                if (this.UniqueID == "COG" + base.UniqueID)
                {
                    // IndexOf returns -1 when the point is absent, giving row 0; a null list gives
                    // a null row.
                    rowIndex = (Container as CompartmentInformation)?.ThreeDPoints?.IndexOf(this) + 1;
                    msg = $@"Compartment Information: {((IDataAttribute)_attribute).DisplayName}";
                }
                else if (this.UniqueID == $"3DPTS{(Container as CompartmentInformation)?.UniqueID}." + base.UniqueID)
                {
                    rowIndex = (Container as CompartmentInformation).ThreeDPoints?.IndexOf(this) + 1;
                    msg = $"{(Container as CompartmentInformation)?.CompartmentName.Value ?? "Compartment Information"}" + $": Tank Top- {((IDataAttribute)_attribute).DisplayName}";
                }
                // The doubled braces keep a literal {0} placeholder for later formatting, e.g.
                // "{0} at Row 3".
                string message = $@"{{0}} at Row {rowIndex}";

                var R = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                var _isSessiondataList = R != null;
                // rule is set to "N0000" above and never changed, so this ordinal comparison is
                // always zero and the error is never assigned.
                if (this.Container is CompartmentInformation && R.CompartmentInformationModel.CompInfoColl != null && string.Compare(key, nameof(X_AE)) != 0 && string.CompareOrdinal(rule, "N0000") != 0)
                {
                    ErrorInfo = new CsrsValidationError(key, msg, rule, (this).GetType().Name, true, EnumErrorType.Error, EnumErrorCategory.SscQuery, message);
                }
            }
        }

        // The coordinates under the lower-case names the rule engine reads them by.
        public NDataAttribute<double> x => X;
        /// <summary>Whether the point stands at the section coordinates (y, z), within 0.001.</summary>
        public bool IsEqual(DataAttribute<double> y, DataAttribute<double> z) => System.Math.Abs(Y.Value - y.Value) <= 0.001 && System.Math.Abs(Z.Value - z.Value) <= 0.001;
        public NDataAttribute<double> y => Y;
        public NDataAttribute<double> z => Z;

        public void SetX(double x) => X.Value = x;
        public void SetY(double y) => Y.Value = y;
        public void SetZ(double z) => Z.Value = z;
    }
}
