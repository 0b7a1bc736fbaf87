/*
 * Declares a set of small state holders nested inside ModelManager. Each one carries a few values,
 * such as geometry, edge, section, strake or stiffener group ids, separator strings, lists of
 * EPPModel or int ids, and frame numbers. None of them has logic, and every constructor is empty.
 * So each object starts with ints at 0, bools false and references null, and a caller must assign
 * the public fields before the values mean anything. Because they are internal and sealed, they
 * are usable only within this assembly and cannot be derived from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        internal sealed partial class NextNodeDisplayFilter
        {
        }
        internal sealed partial class ArcContext
        {
            /// <summary>
            /// Holds the geometry id as a plain int. The constructor assigns nothing, so an unset
            /// object reports 0 rather than showing that no id was given.
            /// </summary>
            public int geomID;
            public ArcContext() { }
        }
        internal sealed partial class LineContext
        {
            public int geomID;
            public LineContext() { }
        }
        internal sealed partial class SectionGeometryQuery
        {
            /// <summary>
            /// Reference to a NodeDisplay entity. It stays null until assigned, so reading its
            /// members on a fresh object throws NullReferenceException.
            /// </summary>
            public Csrs.DataModel.Entities.NodeDisplay geomDisplayModel;
            public int secID;
            public int geomID;
            public SectionGeometryQuery() { }
        }
        internal sealed partial class EdgeGeometryFilter
        {
            /// <summary>
            /// The edge and geometry ids are independent ints, and nothing here checks that they
            /// belong together.
            /// </summary>
            public int edgeID;
            public int geomID;
            public EdgeGeometryFilter() { }
        }
        internal sealed partial class EdgeGeometryCheck
        {
            public int edgeID;
            public int geomID;
            public EdgeGeometryCheck() { }
        }
        internal sealed partial class EdgeGeometryOnlyFilter
        {
            public int geomID;
            public EdgeGeometryOnlyFilter() { }
        }
        internal sealed partial class StrakeContext
        {
            public int geomID;
            public StrakeContext() { }
        }
        internal sealed partial class SectionContext
        {
            /// <summary>
            /// Stores a reference to the SectionModel, not a copy, so changes made to that section
            /// through any other reference are visible here too.
            /// </summary>
            public Csrs.DataModel.Entities.SectionModel _section;
            public SectionContext() { }
        }
        internal sealed partial class StrakeContext2
        {
            public Csrs.DataModel.Entities.StrakeModel strake;
            public StrakeContext2() { }
        }
        internal sealed partial class GeometryStrakeFilter
        {
            public int geomID;
            public GeometryStrakeFilter() { }
        }
        internal sealed partial class StrakeGeometryIdFilter
        {
            public int geomID;
            public int strakeID;
            public StrakeGeometryIdFilter() { }
        }
        internal sealed partial class GeometryFilter2
        {
            public int geomID;
            public GeometryFilter2() { }
        }
        internal sealed partial class StiffenerCreationContext
        {
            public int geomID;
            public StiffenerCreationContext() { }
        }
        internal sealed partial class StiffenerGeometryMatcher
        {
            public int geomID;
            public StiffenerGeometryMatcher() { }
        }
        internal sealed partial class AllStiffenersQueryContext
        {
            public int geomID;
            public AllStiffenersQueryContext() { }
        }
        internal sealed partial class StiffenerPropertyGroupFilter
        {
            public int geomID;
            public int stiffGrpID;
            public StiffenerPropertyGroupFilter() { }
        }
        internal sealed partial class StiffenerGroupGeometryFilter
        {
            public int stiffGroupId;
            public int geomID;
            public StiffenerGroupGeometryFilter() { }
        }
        internal sealed partial class StiffenerBatchContext
        {
            public int geomID;
            /// <summary>
            /// Delegate that takes a StiffenerProperty and returns bool. It is null on
            /// construction, and invoking it before assignment throws NullReferenceException.
            /// </summary>
            public System.Func<Csrs.DataModel.Entities.StiffenerProperty, bool> Predicate;
            public StiffenerBatchContext() { }
        }
        internal sealed partial class StiffenerPropertyGroupGeometryFilter
        {
            /// <summary>
            /// Field names are case-sensitive: this class spells geomId, while the other holders
            /// use geomID.
            /// </summary>
            public int geomId;
            public int stiffGroupId;
            public StiffenerPropertyGroupGeometryFilter() { }
        }
        internal sealed partial class StiffenerGroupDeleteContext
        {
            public int stiffGroupID;
            public StiffenerGroupDeleteContext() { }
        }
        internal sealed partial class EppIdFilter
        {
            /// <summary>
            /// No list is created here. The field holds whatever List&lt;int&gt; is assigned, and
            /// ids added or removed through either reference change that same list.
            /// </summary>
            public System.Collections.Generic.List<int> _eppIds;
            public EppIdFilter() { }
        }
        internal sealed partial class EppGroupLabelContext
        {
            /// <summary>
            /// EppGroupLabelContext and EppGroupLabelFilter have the same three fields but are
            /// distinct types, so an instance of one cannot be passed where the other is expected.
            /// </summary>
            public string _saparatr;
            public string[] labelParts;
            /// <summary>
            /// Null until assigned, like labelParts above. Code that enumerates either field on a
            /// fresh object throws.
            /// </summary>
            public System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> _eppsFallinSameGrp;
            public EppGroupLabelContext() { }
        }
        internal sealed partial class AttachedStrakeContext
        {
            public System.Collections.Generic.List<int> _attachedStrkid;
            public AttachedStrakeContext() { }
        }
        internal sealed partial class EppGroupLabelFilter
        {
            public string _saparatr;
            public string[] labelParts;
            public System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> _eppsFallinSameGrp;
            public EppGroupLabelFilter() { }
        }
        internal sealed partial class EppGroupFlagFilter
        {
            public string _saparatr;
            public System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> eppFallsInSameGrp;
            public EppGroupFlagFilter() { }
        }
        internal sealed partial class AftForwardLocationState
        {
            /// <summary>
            /// Both ints default to 0 until set, so a location of frame 0 cannot be told apart from
            /// an unassigned one.
            /// </summary>
            public int frameno;
            public int AfterPsm;
            public AftForwardLocationState() { }
        }
        internal sealed partial class CurrentSectionLocationState
        {
            public int frameno;
            public CurrentSectionLocationState() { }
        }
        internal sealed partial class EppGroupFlagCheck
        {
            /// <summary>
            /// Has the same field shape as EppGroupStateFilter below, yet the two remain separate
            /// types.
            /// </summary>
            public string _saparatr;
            public System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> _eppFallsInSameGrp;
            public EppGroupFlagCheck() { }
        }
        internal sealed partial class EppGroupStateFilter
        {
            public string _saparatr;
            public System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> _eppFallsInSameGrp;
            public EppGroupStateFilter() { }
        }
        internal sealed partial class BilgeDetector
        {
            public int _strkid;
            public Csrs.DataModel.Entities.SectionModel section;
            /// <summary>
            /// Starts false on construction, and only an explicit assignment makes it true.
            /// </summary>
            public bool _isbilge;
            public BilgeDetector() { }
        }
        internal sealed partial class StrakeIdMatcher
        {
            /// <summary>
            /// A single int despite the plural name, so it matches one strake id at a time.
            /// </summary>
            public int _strkids;
            public StrakeIdMatcher() { }
        }
        internal sealed partial class AttachedStrakeMatcher
        {
            public System.Collections.Generic.List<int> _attachedStrkid;
            public AttachedStrakeMatcher() { }
        }
        internal sealed partial class FrameNoFilter
        {
            /// <summary>
            /// Three ints held side by side, each defaulting to 0, and nothing here enforces any
            /// ordering between ForPsm and AftPsm.
            /// </summary>
            public int p_frameNo;
            public int ForPsm;
            public int AftPsm;
            public FrameNoFilter() { }
        }
    }
}
