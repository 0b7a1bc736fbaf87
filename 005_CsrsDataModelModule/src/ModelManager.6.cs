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
        /// <summary>
        /// Builds a tank definition for the model from the parent's settings and puts it into the
        /// shared tank detection list, appending when iIndex is -1 and inserting at iIndex
        /// otherwise.
        /// </summary>
        public static void AddLocalTankDetection(int iModelID, int iCompID, TankDefinition tdParent, List<BoundaryElements> lstBE
            , int iIndex = -1)
        {
            var tdm = TankDetectionModel.Instance();
            FEDataModel feData = FEDataModel.Instance(iModelID);
            // Without FE data for the model, mesh size and element order both fall back to 0.
            var FEMeshSize = feData != null ? MathConvert.ToSingle(feData.MeshDensity) : 0;
            var FEElementOrderSize = feData != null ? MathConvert.ToSingle(feData.ElementOrder) : 0;
            var td = TankDefinition.Instance();
            td.Model.RecordId = iModelID;
            td.TankName = tdParent.TankName;
            td.Stiffness_Xd2u_Rz_Force.Copy(tdParent.Stiffness_Xd2u_Rz_Force.ConvertLEGenLabel());
            // UseTemplate stays false only while the first stiffness table and the displacement
            // mode are copied; keep these lines between the false and true assignments so they are
            // applied in that state.
            td.UseTemplate = false;
            td.Displacement_Input_Mode = tdParent.Displacement_Input_Mode;
            td.Stiffness_Xd_u_Ryz_Force.Copy(tdParent.Stiffness_Xd_u_Ryz_Force.ConvertLEGenLabel());
            td.Stiffness_Yd_u_Rxz_Force.Copy(tdParent.Stiffness_Yd_u_Rxz_Force.ConvertLEGenLabel());
            td.UseTemplate = true;
            td.HLONGPRODRAFTLattice = tdParent.HLONGPRODRAFTLattice;
            td.SpecialSubstructureCode = tdParent.SpecialSubstructureCode;
            // ParsedEquations is assigned, not copied, so the new definition uses the parent's
            // instance.
            td.ParsedEquations = tdParent.ParsedEquations;
            td.VCp_y = tdParent.VCp_y;
            td.VCp_x = tdParent.VCp_x;
            td.Stiffness_Xd_u_Ryz_Force.Copy(tdParent.Stiffness_Xd_u_Ryz_Force.ConvertLEGenLabel());
            td.Stiffness_Yd_u_Rxz_Force.Copy(tdParent.Stiffness_Yd_u_Rxz_Force.ConvertLEGenLabel());
            td.ForceringTRANSPRODRAFTSide2.Value = tdParent.ForceringTRANSPRODRAFTSide2.Value;
            td.ForceringLONGARMRAFTLattice = tdParent.ForceringLONGARMRAFTLattice;
            td.TankSubstructure = tdParent.TankSubstructure;
            // The value is copied first, then the input type is marked as Import.
            td.ForceringTRANSPRODRAFTSide2.InputType = EnumInputType.Import;
            // The grid is cleared only when the parent has points; with an empty parent grid the
            // new definition keeps whatever grid Instance() gave it.
            if (tdParent.DetailedReferenceGrid.Count > 0)
            {
                td.DetailedReferenceGrid.Clear();
                foreach (var refPt in tdParent.DetailedReferenceGrid)
                {
                    var refPtNew = TDReferenceGridEntity.Instance();
                    refPtNew.LocationX = refPt.LocationX;
                    refPtNew.LocationY = refPt.LocationY;
                    refPtNew.TemplateState = refPt.TemplateState;
                    refPtNew.LocationZ.Copy(refPt.LocationZ.ConvertLEGenLabel());
                }
            }
            td.HLONGPRODRAFTLattice = tdParent.HLONGPRODRAFTLattice;
            td.VCp_x = tdParent.VCp_x;
            td.ShearModulus = tdParent.ShearModulus;
            // Commonds_Labels is a List<Point3D> shared by reference, so later edits to either
            // definition's list show in both.
            td.Commonds_Labels = tdParent.Commonds_Labels;

            td.Stiffness_Uz_Rxy_Force.Copy(tdParent.Stiffness_Uz_Rxy_Force.ConvertLEGenLabel());
            td.Stiffness_Uz_Rxy_Disp.Copy(tdParent.Stiffness_Uz_Rxy_Disp.ConvertLEGenLabel());
            td.Stiffness_Lx_Ly_Rz_Force.Copy(tdParent.Stiffness_Lx_Ly_Rz_Force.ConvertLEGenLabel());
            td.Stiffness_Lx_Ly_Rz_Disp.Copy(tdParent.Stiffness_Lx_Ly_Rz_Disp.ConvertLEGenLabel());
            td.Stiffness_Xd2u_Rz_Disp.Copy(tdParent.Stiffness_Xd2u_Rz_Disp.ConvertLEGenLabel());
            td.Stiffness_Xd_u_Ryz_Disp.Copy(tdParent.Stiffness_Xd_u_Ryz_Disp.ConvertLEGenLabel());
            td.Stiffness_Yd_u_Rxz_Disp.Copy(tdParent.Stiffness_Yd_u_Rxz_Disp.ConvertLEGenLabel());
            td.ForceringLONGDRAFTSide2.Copy(tdParent.ForceringLONGDRAFTSide2.ConvertLEGenLabel());
            td.FixityLONGPRODRAFT.Copy(tdParent.FixityLONGPRODRAFT.ConvertLEGenLabel());
            td.FixityTRANSWTLDRAFT.Copy(tdParent.FixityTRANSWTLDRAFT.ConvertLEGenLabel());

            td.HLONGSD2F1PRODRAFTLattice.Copy(tdParent.HLONGSD2F1PRODRAFTLattice.ConvertLEGenLabel());

            td.HLONGSD2F2PRODRAFTLattice.Copy(tdParent.HLONGSD2F2PRODRAFTLattice.ConvertLEGenLabel());
            td.Displacement_Input_Mode = tdParent.Displacement_Input_Mode;
            td.IsImportSet = tdParent.IsImportSet;
            // Insert needs 0 <= iIndex <= Count and throws ArgumentOutOfRangeException otherwise;
            // any negative value other than -1 also throws.
            if (iIndex == -1)
            {
                tdm.TankDefinitions.Add(td);
            }
            else
            {
                tdm.TankDefinitions.Insert(iIndex, td);
            }
        }

        /// <summary>
        /// A null or non-positive ModelId searches every tank definition by compartment only,
        /// because null &gt; 0 is false. Returns a new empty list when no definition matches,
        /// otherwise the definition's own list rather than a copy.
        /// </summary>
        private static List<Point3D> GetTGPointsByCompId(int iCompID,int? ModelId=null)
        {
            List<Point3D> lstTGPts = new List<Point3D>();
            TankDefinition td = ModelId>0? TankDetectionModel.Instance().TankDefinitions.FirstOrDefault(tt => tt.Model.RecordId == ModelId && tt.CompId == iCompID) : TankDetectionModel.GetTankDefinitions().FirstOrDefault(tt => tt.CompId == iCompID);
            if (td != null)
            {
                lstTGPts = td.Commonds_Labels;
            }

            return lstTGPts;
        }
    }
}
