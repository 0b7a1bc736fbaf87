/*
 * Nested helpers of SectionGeometry that hold values a caller writes into their public fields and
 * expose small test or action methods that read those values. Each test compares a passed item
 * with the stored state: node equality, a geometry ID, membership in integer ID lists, or a key
 * lookup in a point map. The constructors set nothing, so every field a method reads must be
 * assigned before the call, and a null list makes the membership tests throw.
 * ConnectedGeometryAdjuster reaches its geometry and section through a shared GeometryContext
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        internal sealed partial class NodeHolder
        {
            /// <summary>
            /// Matching uses CsrsPoint's Equals(object) on the pair's value, so the int key plays
            /// no part and a null value in the pair throws.
            /// </summary>
            internal bool MatchesNode(KeyValuePair<int, CsrsPoint> _item)
            {
                return _item.Value.Equals((object)_node);
            }
        }

        internal sealed partial class StrakeFilter2
        {
            public int gomid;
            public SectionGeometry.ConnectedStrakeTagger Owner;
            public StrakeFilter2()
            {
            }
        }

        internal sealed partial class GeometryGroupSet
        {
            public List<int> _LCBGeometry;
            public List<int> _removableGeomtriesgrp1;
            public List<int> _removableGeomtriesgrp2;
            public List<int> _removableGeomtriesgrp3;
            public List<int> _removableGeomtriesgrp4;
            public GeometryGroupSet()
            {
            }

            /// <summary>
            /// True when the geometry's EntityData, unboxed as int, is in any of the four removable
            /// groups or in _LCBGeometry. The unboxing throws if EntityData is null or not an int.
            /// Checks run in order and stop at the first hit: with EntityData 7 and group 3 holding
            /// 7, groups 1 and 2 miss, group 3 returns true, and group 4 and the LCB list are never
            /// scanned.
            /// </summary>
            internal bool IsRemovableGeometry(ModelGeometry p)
            {
                return _removableGeomtriesgrp1.Contains((int)p.EntityData) || _removableGeomtriesgrp2.Contains((int)p.EntityData) || _removableGeomtriesgrp3.Contains((int)p.EntityData) || _removableGeomtriesgrp4.Contains((int)p.EntityData) || _LCBGeometry.Contains((int)p.EntityData);
            }

            /// <summary>
            /// Tests the LCB list alone, so a geometry can pass IsRemovableGeometry through one of
            /// the groups yet fail here.
            /// </summary>
            internal bool IsInLcbGeometry(ModelGeometry p)
            {
                return _LCBGeometry.Contains((int)p.EntityData);
            }

            internal bool IsInRemovableGroup1(ModelGeometry p)
            {
                return _removableGeomtriesgrp1.Contains((int)p.EntityData);
            }

            internal bool IsInRemovableGroup2(ModelGeometry p)
            {
                return _removableGeomtriesgrp2.Contains((int)p.EntityData);
            }

            internal bool IsInRemovableGroup3(ModelGeometry p)
            {
                return _removableGeomtriesgrp3.Contains((int)p.EntityData);
            }

            internal bool IsInRemovableGroup4(ModelGeometry p)
            {
                return _removableGeomtriesgrp4.Contains((int)p.EntityData);
            }
        }

        internal sealed partial class GeometryContext
        {
            public ModelGeometry _geom;
            public SectionGeometry Section;
            public GeometryContext()
            {
            }
        }

        internal sealed partial class ConnectedGeometryAdjuster
        {
            public int _geomID;
            public Point3D startPoint;
            public bool _bangle;
            public Point3D endPoint;
            public List<int> _connectedgeo;
            public SectionGeometry.GeometryContext Section;
            public ConnectedGeometryAdjuster()
            {
            }
        }

        internal sealed partial class KeelGeometryFilter
        {
            public int _geomidcontainskeel;
            public int _geomidcontainsinnerbottom;
            public KeelGeometryFilter()
            {
            }

            /// <summary>
            /// Excludes both stored IDs. With keel 4 and inner bottom 9, p = 4 and p = 9 give false
            /// and p = 5 gives true. If both IDs are equal, only that one value is excluded.
            /// </summary>
            internal bool IsNotKeelOrInnerBottom(int p)
            {
                return p != _geomidcontainskeel && p != _geomidcontainsinnerbottom;
            }
        }

        internal sealed class InnerBottomPathFilter
        {
            public List<int> _preveiousePath;
            public InnerBottomPathFilter()
            {
            }

            /// <summary>
            /// Linear scan of the stored path list; duplicate entries in it do not change the
            /// result.
            /// </summary>
            internal bool IsInPreviousPath(int p)
            {
                return _preveiousePath.Contains(p);
            }
        }

        internal sealed class PathRemovalFilter
        {
            public List<int> _preveiousePath;
            public PathRemovalFilter()
            {
            }

            internal bool IsInPath(int p)
            {
                return _preveiousePath.Contains(p);
            }
        }

        internal sealed class ProcessedFilter
        {
            public List<int> _processdList;
            public Predicate<int> ExtraPredicate;
            public ProcessedFilter()
            {
            }

            /// <summary>
            /// Reads only _processdList; ExtraPredicate is not consulted by this test.
            /// </summary>
            internal bool IsProcessed(int p)
            {
                return _processdList.Contains(p);
            }
        }

        internal sealed partial class StiffenerPlacementContext
        {
            public LongStrake strake;
            public int geomID;
            public Point3D _end;
            public CsrsPoint _node;
            public ModelGeometry _geom;
            public double _ed;
            public double _st;
            public List<int> _stiffnerId;
            /// <summary>
            /// Points gathered by AddStrakePoint, each mapped to 0, so the keys act as a set of
            /// distinct strake positions.
            /// </summary>
            public Dictionary<Point3D, int> posList;
            public Dictionary<double, Point3D> _strakepts;
            public StiffenerPlacementContext()
            {
            }

            /// <summary>
            /// Accepts entries keyed by any geometry other than geomID, without inspecting the
            /// strake list in the value.
            /// </summary>
            internal bool IsOtherGeometry(KeyValuePair<int, List<LongStrake>> p)
            {
                return p.Key != geomID;
            }

            /// <summary>
            /// Applies the same key test as IsOtherGeometry.
            /// </summary>
            internal bool IsOtherGeometryDuplicate(KeyValuePair<int, List<LongStrake>> p)
            {
                return p.Key != geomID;
            }

            internal bool MatchesNodeAtEnd(KeyValuePair<int, CsrsPoint> _item)
            {
                return _item.Value.Equals((object)_node);
            }

            /// <summary>
            /// Looks up the strake point for parameter p and adds it to posList only the first time
            /// it appears. With _strakepts {0.5 → A}, two calls with 0.5 leave posList as {A: 0}. A
            /// p missing from _strakepts throws KeyNotFoundException on the lookup.
            /// </summary>
            internal void AddStrakePoint(double p)
            {
                if (!posList.ContainsKey(_strakepts[p]))
                {
                    posList.Add(_strakepts[p], 0);
                }
            }
        }

        internal sealed partial class StiffenerCheck
        {
            public ModelGeometry _geom;
            public double _ed;
            public double _st;
            public LongStiffener stiffener;
            public SectionGeometry Section;
            public int geomID;
            public Predicate<Point3D> _compDel;
            public Predicate<Point3D> _compDel1;
            public StiffenerCheck()
            {
            }

            /// <summary>
            /// True when this stiffener's EntityData, unboxed as int, is in the pair's ID list; the
            /// key is ignored and a null EntityData throws.
            /// </summary>
            internal bool ContainsStiffener(KeyValuePair<int, List<int>> p)
            {
                return p.Value.Contains((int)stiffener.EntityData);
            }

            /// <summary>
            /// Selects only the entry whose key equals geomID exactly.
            /// </summary>
            internal bool IsGeomMatch(KeyValuePair<int, List<LongStrake>> items)
            {
                return items.Key == geomID;
            }
        }

        internal sealed partial class StrakeHolder
        {
            public LongStrake Strake;
            public StrakeHolder()
            {
            }
        }
    }
}
