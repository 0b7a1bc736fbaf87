/*
 * Walks a connection map from one geometry id to build an ordered chain of ids, at each step
 * moving to the first neighbour not yet visited until none is left.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace Csrs.Modeler
{
    partial class SectionGeometry : ISerializable
    {
        #region Private Methods

        private List<int> GetPathListFromGeometry(Dictionary<int, List<int>> _connectedGeomlist, int _geomid)
        {
            try
            {
                var _processdList = new List<int>();
                if (_geomid != 0)
                {
                    _processdList.Add(_geomid);
                    // This list is taken from the dictionary itself, so the removals below also
                    // shrink the caller's lists.
                    var _listFOrGeomId = _connectedGeomlist[_geomid];
                    while (_listFOrGeomId.Count > 0)
                    {
                        int _geomIdAdd = 0;
                        _listFOrGeomId.RemoveAll(_removeGeIds => _processdList.Contains(_removeGeIds));
                        if (_listFOrGeomId.Count > 1)
                        {
                            // With several unvisited neighbours, index 1 is dropped on each pass
                            // until only the first remains; e.g. {1:[2,5], 2:[1,3], 3:[2]} from 1
                            // gives 1, 2, 3.
                            _listFOrGeomId.RemoveAt(1);
                        }
                        else if (_listFOrGeomId.Count == 1)
                        {
                            _geomIdAdd = _listFOrGeomId[0];
                            _processdList.Add(_geomIdAdd);
                            _listFOrGeomId = _connectedGeomlist[_geomIdAdd];
                        }
                    }
                    return _processdList;
                }
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine(ExceptionStringLogging.LogExceptionData(err.Message));
            }
            // Null is returned when the id is 0, or after an exception such as a missing key has
            // been logged.
            return null;
        }
        #endregion Private Methods
    }
}
