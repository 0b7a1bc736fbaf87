/*
 * Builds tank definitions for compartments from a parent definition and reads back a compartment's
 * tank geometry points. AddLocalTankDetection fills a definition and places it in
 * TankDetectionModel.Instance.TankDefinitions, the list that GetTGPointsByCompId searches when
 * given a positive model ID.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Collections.Concurrent;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        public static void AddLocalTankDetection(int iModelID, int iCompID, TankDefinition tdParent, List<BoundaryElements> lstBE
            , int iIndex = -1)
        {
            var tdm = TankDetectionModel.Instance;
            var td = TankDefinition.Instance();
            td.ModelId = iModelID;
            td.CompId = iCompID;
            // Of the parent's settings the definition takes its compartment type, tank type and
            // tank geometry points.
            td.CompartmentType = tdParent.CompartmentType;
            td.CompartmentTankType = tdParent.CompartmentTankType;
            td.Commonds_Labels = tdParent.Commonds_Labels;
            // An index of -1 appends the definition; any other index inserts it there, shifting
            // later definitions back.
            if (iIndex == -1)
            {
                tdm.TankDefinitions.Add(td);
            }
            else
            {
                tdm.TankDefinitions.Insert(iIndex, td);
            }
        }

        private static List<Point3D> GetTGPointsByCompId(int iCompID,int? ModelId=null)
        {
            List<Point3D> lstTGPts = new List<Point3D>();
            // A null or non-positive ModelId makes the lifted comparison false, so the lookup
            // matches CompId alone through GetTankDefinitions and takes the first hit.
            TankDefinition td = ModelId>0? TankDetectionModel.Instance.TankDefinitions.FirstOrDefault(tt => tt.ModelId == ModelId && tt.CompId == iCompID) : TankDetectionModel.GetTankDefinitions().FirstOrDefault(tt => tt.CompId == iCompID);
            // With no matching definition the caller gets an empty list.
            if (td != null)
            {
                lstTGPts = td.Commonds_Labels;
            }

            return lstTGPts;
        }
    }
}
