/*
 * Sorts a frame into a compartment region by comparing its distance from AP with three bulkhead
 * positions, reports those same three positions, and creates, finds, deletes and refreshes the
 * geometries of a section. The region and boundary methods pick the same three frames from the
 * frame table by bulkhead type. They use one set of bulkhead types for the seven-compartment
 * layout and another for every other layout. The geometry methods fetch a section through
 * GetSection and change its GeometryList and GlobalEdgeList in place. CreateGeometry asks
 * GetUniqueGeometryName for a free name before it adds the new geometry.
 */
namespace Csrs.DataModelModule
{
    using System.Linq;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.StiffenerLibrary;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// This module contains implementation of manager class.Manages different section entities of model.
    /// Uses Entity framework for getting entities from database or saving data.
    /// </summary>
    public partial class ModelManager : Csrs.Common.Base.BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Finds the frame's position and sets three boundaries: minimum, aft and machinery. It
        /// collects one region, or two when the position sits exactly on a boundary, and then
        /// reduces the list to a single region. Example with boundaries 10, 30 and 50: position 20
        /// gives [MEM], which yields MEM; 30 gives [AF, MEM], which yields AF; 10 gives [A, MEM],
        /// which yields MEM; 50 gives [AF, C], which yields C.
        /// </summary>
        public static EnumCompartmentRegion GetCurrentRegionForFrameNo(int frameno)
        {
            // Query for getting Current Compartment Region
            FrameTableModel _frameTableModel = GetFrameTableModel();
            PrincipleParticularsModel _principleParticularsModel = GetPrincipleParticularsModel();

            double loc = 0.0;
            List<EnumCompartmentRegion> regionList = new List<EnumCompartmentRegion>();
            EnumCompartmentRegion _currentRegion = EnumCompartmentRegion.None;

            // None is returned only from this early exit. Every later path ends in A, MEM, C or
            // AF. The particulars model is read only for this null check.
            if (_frameTableModel == null || _principleParticularsModel == null ||
                _frameTableModel.FLCollection == null || _frameTableModel.FLCollection.Count == 0)
            {
                return _currentRegion;
            }

            // If several frames share the number, the first match is used.
            FrameLocation _loc = _frameTableModel.FLCollection.FirstOrDefault(x => x.FrameNumber.Value == frameno);

            if (_loc != null)
            {
                // Position is the frame's distance from AP. The multiply by 1000 here and the
                // divide by 1000 below cancel. An unknown frame number leaves loc at 0.
                loc = (double)_loc.DistanceFromAP.Value;
                loc = loc * 1000;
            }

            // convert from mm to m
            double locInMeter = loc / 1000;

            // When the bulkhead model or its BHDInfoColl is null, the region list stays empty and
            // the result falls through to AF.
            var _bulkHeadTableModel = GetBulkheadInformation();

            double _minframeloc = 0;
            double _maxFrameAftLoc = 0;
            double _maxFrameMachineryLoc = 0;

            if (_bulkHeadTableModel != null && _bulkHeadTableModel.BHDInfoColl != null)
            {
                // The seven-compartment layout takes its boundaries from the cargo bulkhead types,
                // and it tests BhdDHOTInfoColl rather than BHDInfoColl for entries.
                if (_bulkHeadTableModel.BHDFrameType.Value != BHDFrameType.BHDFRAME_7_Cmpt)
                {
                    if (_bulkHeadTableModel.BHDInfoColl.Count > 0)
                    {
                        // SingleOrDefault throws InvalidOperationException when more than one
                        // frame carries the bulkhead type. A missing frame leaves that boundary at
                        // 0.
                        FrameLocation frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_Min);
                        if (frameLoc != null)
                        {
                            _minframeloc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_Aft);
                        if (frameLoc != null)
                        {
                            _maxFrameAftLoc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_MEM);
                        if (frameLoc != null)
                        {
                            _maxFrameMachineryLoc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }
                    }
                }
                else
                {
                    if (_bulkHeadTableModel.BhdDHOTInfoColl.Count > 0)
                    {
                        FrameLocation frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoAftCompartment);
                        if (frameLoc != null)
                        {
                            _minframeloc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoAFTOfMachinary);
                        if (frameLoc != null)
                        {
                            _maxFrameAftLoc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection
                            .SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoFWDOfMachinary);
                        if (frameLoc != null)
                        {
                            _maxFrameMachineryLoc = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }
                    }
                }

                // Exact equality is tested before the range checks, so a frame on a bulkhead gets
                // both neighbouring regions. If two boundaries hold the same value, the first
                // matching branch wins.
                if (locInMeter == _minframeloc)
                {
                    regionList.Add(EnumCompartmentRegion.A);
                    regionList.Add(EnumCompartmentRegion.MEM);
                }
                else if (locInMeter == _maxFrameAftLoc)
                {
                    regionList.Add(EnumCompartmentRegion.AF);
                    regionList.Add(EnumCompartmentRegion.MEM);
                }
                else if (locInMeter == _maxFrameMachineryLoc)
                {
                    regionList.Add(EnumCompartmentRegion.AF);
                    regionList.Add(EnumCompartmentRegion.C);
                }
                else if (locInMeter < _minframeloc)
                {
                    regionList.Add(EnumCompartmentRegion.A);
                }
                else if (locInMeter > _minframeloc && locInMeter < _maxFrameAftLoc)
                {
                    regionList.Add(EnumCompartmentRegion.MEM);
                }
                else if (locInMeter > _maxFrameAftLoc && locInMeter < _maxFrameMachineryLoc)
                {
                    regionList.Add(EnumCompartmentRegion.AF);
                }
                else if (locInMeter > _maxFrameMachineryLoc)
                {
                    regionList.Add(EnumCompartmentRegion.C);
                }
            }

            // The order of these checks settles the two-region cases: MEM wins unless AF is
            // present, and C wins over AF. Anything else, including an empty list, becomes AF.
            if (regionList != null && regionList.Contains(EnumCompartmentRegion.MEM) && !regionList.Contains(EnumCompartmentRegion.AF))
            {
                _currentRegion = EnumCompartmentRegion.MEM;
            }
            else if (regionList != null && regionList.Contains(EnumCompartmentRegion.A) && !regionList.Contains(EnumCompartmentRegion.MEM))
            {
                _currentRegion = EnumCompartmentRegion.A;
            }
            else if (regionList != null && regionList.Contains(EnumCompartmentRegion.C))
            {
                _currentRegion = EnumCompartmentRegion.C;
            }
            else
            {
                _currentRegion = EnumCompartmentRegion.AF;
            }

            return _currentRegion;
        }

        /// <summary>
        /// Returns the three boundary positions in the same units as DistanceFromAP, using the same
        /// bulkhead types as GetCurrentRegionForFrameNo. Each output stays 0 when the bulkhead
        /// model or its info collection is missing, when the collection for the layout is empty, or
        /// when no frame has that bulkhead type.
        /// </summary>
        public static void GetBoundaryOfCompartmentRegion(out double aft, out double machinary, out double cargo)
        {
            var _bulkHeadTableModel = GetBulkheadInformation();

            // Initialize as Zero
            aft = 0.0;
            machinary = 0.0;
            cargo = 0.0;

            if (_bulkHeadTableModel != null && _bulkHeadTableModel.BHDInfoColl != null)
            {
                if (_bulkHeadTableModel.BHDFrameType.Value != BHDFrameType.BHDFRAME_7_Cmpt)
                {
                    if (_bulkHeadTableModel.BHDInfoColl.Count > 0)
                    {
                        // As in the region lookup, more than one frame with the same bulkhead type
                        // makes SingleOrDefault throw.
                        FrameLocation frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_Min);

                        if (frameLoc != null)
                        {
                            // Boundary between Regions A and Machinary
                            aft = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_Aft);

                        if (frameLoc != null)
                        {
                            // Boundary between Aft and Machinary
                            machinary = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_MEM);

                        if (frameLoc != null)
                        {
                            // Boundary between Machinary and Cargo
                            cargo = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }
                    }
                }
                else
                {
                    if (_bulkHeadTableModel.BhdDHOTInfoColl.Count > 0)
                    {
                        FrameLocation frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoAftCompartment);

                        if (frameLoc != null)
                        {
                            // Boundary between Region A and Machinary
                            aft = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoAFTOfMachinary);

                        if (frameLoc != null)
                        {
                            // Boundary between Aft and Machinary
                            machinary = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }

                        frameLoc = GetFrameTableModel().FLCollection.SingleOrDefault(x => x.BhdType == BHDType.BHD_CargoFWDOfMachinary);

                        if (frameLoc != null)
                        {
                            // Boundary between Machinary and Cargo
                            cargo = Convert.ToDouble(frameLoc.DistanceFromAP.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a geometry to the section and returns the same instance that was added. The new ID
        /// is one more than the highest existing ID, or 1 when the list is empty. The order is one
        /// more than the highest existing order, or 1. Example: existing IDs 1, 2 and 5 give ID 6
        /// and the base name "Geometry6".
        /// </summary>
        public static GeometryModel CreateGeometry(int secID)
        {
            int maxIndex = -1;

            LongModelinglModel _longModelinglModel = GetLongModelingModel();

            SectionModel secModel = ModelManager.GetSection(secID);             // Get the section by secID

            // Create New Geometry
            GeometryModel geomModel = new GeometryModel();


            // Assigning New ID
            geomModel.MeshSize = Convert.ToInt32(secModel.MeshSize);
            // The ID comes from the maximum rather than the count, so gaps left by deleted
            // geometries are not reused. IDs 1 and 3 give 4, not 3.
            geomModel.GeometryID.Value = secModel.GeometryList.Count == 0 ? secModel.GeometryList.Count + 1 : secModel.GeometryList.Max(p => p.GeometryID.Value) + 1;

            // New GeoModel Index
            if (secModel.GeometryList.Count > 0)
            {
                // maxIndex repeats the ID calculation, and it is used only to build the default
                // name.
                maxIndex = secModel.GeometryList.Max(p => p.GeometryID.Value) + 1;
            }
            else
            {
                maxIndex = secModel.GeometryList.Count + 1;
            }

            geomModel.GeometryOrder = secModel.GeometryList.Count > 0 ?
                secModel.GeometryList.Max(p => p.GeometryOrder) + 1 : secModel.GeometryList.Count + 1;
            geomModel.GeomDir.Value = DirectionType.DIR_LongitudinalGird;
            // The default name can clash with one the user chose earlier, so it goes through
            // GetUniqueGeometryName first.
            geomModel.GeometryName.Value = ModelManager.GetUniqueGeometryName("Geometry" + maxIndex, secModel);
            geomModel.IsCloned = false;
            secModel.GeometryList.Add(geomModel);

            return geomModel;
        }

        /// <summary>
        /// Scans the geometry list once, in order. Each time the current candidate equals a
        /// geometry's name, it raises the numeric suffix that follows the original name. Example:
        /// "Geometry3" taken becomes "Geometry32", and if "Geometry32" is also met later in the
        /// list, it becomes "Geometry33".
        /// </summary>
        public static string GetUniqueGeometryName(string GeometryName, SectionModel _secModel)
        {
            string OriginalName = GeometryName;
            foreach (GeometryModel geometry in _secModel.GeometryList)
            {
                if (geometry.GeometryName.Value == GeometryName)
                {
                    int number = 1;
                    // The text after the original name is the suffix. On the first clash it is
                    // empty, TryParse fails, and the else branch appends 2.
                    if (int.TryParse(GeometryName.Remove(0, OriginalName.Length), out number))
                    {
                        number++;
                        // Cuts the name back to the original base and appends the increased
                        // number, so "Geometry32" becomes "Geometry3" + 3.
                        GeometryName = GeometryName.Remove(OriginalName.Length) + number;
                    }
                    else
                    {
                        number++;
                        GeometryName = GeometryName + number;
                    }
                }
            }

            return GeometryName;
        }

        /// <summary>
        /// This method get the Geometry instance based on the provided ID.
        /// </summary>
        /// <param name="secID">Section ID</param>
        /// <param name="geomID">Geometry ID</param>
        public static GeometryModel GetGeometryModel(int secID, int geomID)
        {
            // Returns null when no geometry in the section has the ID. If IDs repeat, the first
            // match is returned.
            GeometryModel geomModel = null;

            IEnumerable<GeometryModel> queryResult = null;

            SectionModel secModel = ModelManager.GetSection(secID);
            queryResult = from p in secModel.GeometryList where p.GeometryID.Value == geomID select p;
            geomModel = queryResult.FirstOrDefault();

            return geomModel;
        }

        /// <summary>
        /// Removes the geometry's edges from the section-wide edge list, then removes the geometry
        /// itself. The edge list is fetched while the geometry is still present in the section.
        /// </summary>
        public static void DeleteGeometry(int secId, int geomId)
        {
            //Get section model
            SectionModel section = ModelManager.GetSection(secId);
            GeometryModel geomModel = ModelManager.GetGeometryModel(secId, geomId);

            // Get all edges that matches the given geometry ID
            var _edgeList = ModelManager.GetGeometryEdgeList(secId, geomId);

            // An edge is removed when _edgeList contains it, judged by that list's equality test
            // for the edge type.
            section.GlobalEdgeList.RemoveAll(edge => _edgeList.Contains(edge));

            // Remove Geometry
            section.GeometryList.Remove(geomModel);
        }

        /// <summary>
        /// Rebuilds the node and stiffener summaries of a geometry from its display list. Nothing
        /// happens when the geometry is not found.
        /// </summary>
        public static void UpdateGeometryInfo(int secID, int geomID)
        {
            GeometryModel _curGeometry = ModelManager.GetGeometryModel(secID, geomID);

            if (_curGeometry == null)
            {
                return;
            }

            // Both lists are cleared first, so repeated calls replace the contents instead of
            // adding to them.
            _curGeometry.GeomNodeList.Clear();
            _curGeometry.UniqueStiffeners.Clear();

            // Get All Unique Node Indexes
            List<int> nodeIndexes = _curGeometry.GeometryDisplayList.Select(p => p.NodeID.Value).ToList();
            // Distinct keeps the first occurrence of each node in display order. Example: nodes 4,
            // 7, 4 give [4, 7].
            _curGeometry.GeomNodeList.AddRange(nodeIndexes.Distinct());

            // Get All Unique Stiffeners
            List<int> uniqueStiffenerIndexes = _curGeometry.GeometryDisplayList.Select(p => p.StiffenerNo).ToList();
            // RemoveAll drops every entry equal to 0.
            uniqueStiffenerIndexes.RemoveAll(p => p == 0);
            // Example: stiffener numbers 0, 2, 2, 5 give [2, 5], in display order.
            _curGeometry.UniqueStiffeners.AddRange(uniqueStiffenerIndexes.Distinct());
        }
    }
}
