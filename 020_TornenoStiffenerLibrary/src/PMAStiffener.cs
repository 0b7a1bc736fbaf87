/*
 * Builds one stiffener cross-section from a list of Stiffener parts and computes its section
 * properties. CreatePMAMultiStiffener builds each part, StiffenerRotation turns the parts to their
 * attitude, MergeStiffener unions their regions into one outline, and Calculate measures that
 * outline's area, centroid, inertia and section moduli in the YZ plane. DimensionExtractionPoints
 * reads tagged lines from the first part to collect named points for dimensioning. The merged
 * regions and computed values are held in fields that these calls share.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
namespace Csrs.StiffenerLibrary
{
    public partial class PMAStiffener : CompositeCurve
    {
        /// <summary>
        /// Parts in list order; the dimension, merge and depth code treats index 0 as the base
        /// part.
        /// </summary>
        protected List<Stiffener> m_lStiffener;
        /// <summary>
        /// Union state for MergeStiffener: m_region1 accumulates the merged region and m_region2
        /// holds the part just added. m_region1 is not reset between calls, so a second merge
        /// starts from the previous result.
        /// </summary>
        protected Region m_region1, m_region2;
        /// <summary>
        /// Pieces returned by the last Region.Union; only piece 0 is carried forward.
        /// </summary>
        protected Region[] m_result;
        protected Entity m_etStiffener;
        private double m_ybar, m_zbar, m_stiffenerArea, m_totalArea, m_webArea, m_Iyy, m_Izz, m_Iyz, m_depth, m_topSM, m_bottomSM , m_smZZ ;
        protected Dictionary<string, object> m_DimensionPoints;
        protected List<Line> m_plateline;

        public PMAStiffener() : base()
        {
            m_lStiffener=new List<Stiffener>();
            m_DimensionPoints = new Dictionary<string, object>();
            m_plateline = new List<Line>();
        }

        public List<Stiffener> StiffenersList { get => m_lStiffener; set => m_lStiffener = value; }
        public Region FirstRegion { get => m_region1; set => m_region1 = value; }
        public Region SecondRegion { get => m_region2; set => m_region2 = value; }
        public Region[] ResultRegion { get => m_result; set => m_result = value; }
        public Entity StiffenerEntity { get => m_etStiffener; set => m_etStiffener = value; }
        #region Properties
        /// <summary>
        /// Getters scale the stored value: areas by 100, inertias by 10000 and section moduli by
        /// 1000, so setting Web_Area to 500 reads back as 5. Stiffener_Area, depth and the
        /// centroids are returned as stored.
        /// </summary>
        public double Web_Area { get => m_webArea /100; set => m_webArea = value; }
        public double Stiffener_Area { get => m_stiffenerArea; set => m_stiffenerArea = value; }
        public double Total_Area { get => m_totalArea /100; set => m_totalArea = value; }
        public double Stiffener_Depth { get => m_depth; set => m_depth = value; }
        public double Y_Centroid { get => m_ybar; set => m_ybar = value; }
        public double Z_Centroid { get => m_zbar; set => m_zbar = value; }
        public double MomentOfInertia_Iyy { get => m_Iyy /10000; set => m_Iyy = value; }
        public double MomentOfInertia_Izz { get => m_Izz /10000; set => m_Izz = value; }
        public double SectionModulus_Top { get => m_topSM / 1000; set => m_topSM = value; }
        public double SectionModulus_Bottom { get => m_bottomSM / 1000; set => m_bottomSM = value; }
        public double SectionModulus_SMzz { get => m_smZZ / 1000; set => m_smZZ = value; }
        public double MomentOfInertia_Iyz { get => m_Iyz/ 10000; set => m_Iyz = value; }

        public Dictionary<string, object> DimensionPoints { get => m_DimensionPoints; set => m_DimensionPoints = value; }
        public List<Line> Plateline { get => m_plateline; set => m_plateline = value; }
        #endregion

        #region Public Method
        /// <summary>
        /// Each part runs all four build steps in this fixed order before the next part starts.
        /// </summary>
        public virtual void CreatePMAMultiStiffener()
        {
            foreach (Stiffener tmp in StiffenersList)
            {
                tmp.CreateStiffenerContour();
                tmp.CreateStiffenerPlateLine();
                tmp.CreateAreaForDimension();
                tmp.CreateDimensionLine();
            }
        }
        public virtual void StiffenerRotation()
        {
            
            foreach (Stiffener tmp in StiffenersList)
            {
                // An Attitude of 90 gives no turn. For example, 120 rotates by 30 degrees, about
                // 0.5236 radians, around the X axis through the part's pivot point.
                tmp.Rotate((tmp.Attitude - 90) * Math.PI / 180, Vector3D.AxisX, tmp.PivotPoint);
            }
        }

        public virtual Dictionary<string, object> DimensionExtractionPoints()
        {

            // Lines are found on the first part by their EntityData tag. SingleOrDefault throws if
            // a tag occurs more than once and yields null if it is absent, and reading a point of
            // that null then fails. Keys are added with Add, so the dictionary must not already
            // hold them from an earlier call.
            Line ld = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "dw1") as Line;
            DimensionPoints.Add("B_DW_S", ld.StartPoint); DimensionPoints.Add("B_DW_E", ld.EndPoint);

            Line ld2 = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "dw2") as Line;
            DimensionPoints.Add("B_TW_S", ld2.StartPoint); 

            Line ld3 = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "fb1") as Line;
            DimensionPoints.Add("B_FB_S", ld3.StartPoint); 
            Line ld4 = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "fb2") as Line;
            DimensionPoints.Add("B_FB_E", ld4.EndPoint);

            Line ld5 = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "fbl1") as Line;
            DimensionPoints.Add("B_FL_S", ld5.StartPoint);

            Line ld6 = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "fbr1") as Line;
            DimensionPoints.Add("B_FR_E", ld6.EndPoint);


            // Every part after the first adds its pivot point as D_R1, D_R2 and so on; with three
            // parts this adds D_R1 and D_R2.
            for (int ind = 1; ind < StiffenersList.Count(); ind++)
            {
                DimensionPoints.Add("D_R" + ind.ToString(), StiffenersList[ind].PivotPoint);
            }


            return DimensionPoints;
        }

        public virtual List<Line> PlateExtractionPoints()
        {

            // This base version has no plate lines; being virtual, it can be overridden.
            return new List<Line>();
        }

        public virtual Entity MergeStiffener()
        {
            //Merging Arc and FlatBar to get Contour
            List<Stiffener> lstiff = new List<Stiffener>();
            // The union order is the first part, then parts whose curves include an Arc, then
            // FLATProfile parts matched by full type name, then any part not yet listed. A part
            // that matches more than one rule appears more than once.
            lstiff.Add(StiffenersList[0]);
            foreach (Stiffener tmp in StiffenersList)
            {
                foreach (ICurve lis in tmp.CurveList)
                {
                    if (lis.GetType() == typeof(Arc))
                    {
                        lstiff.Add(tmp);
                        break;
                    }
                }

            }
            foreach (Stiffener tmp in StiffenersList)
            {
                if (tmp.GetType().ToString() == ("Csrs.StiffenerLibrary.FLATProfile"))
                {
                    lstiff.Add(tmp);
                }
            }
            foreach (Stiffener tmp in StiffenersList)
            {
                if (!lstiff.Contains(tmp))
                {
                    lstiff.Add(tmp);
                }

            }
            foreach (Stiffener tmp in lstiff)
            {
                // Each part is regenerated at 0.01 tolerance before it becomes a Region. The first
                // region starts the union, and each later one is unioned into it, keeping only
                // piece 0.
                tmp.Regen(0.01);
                SecondRegion = new Region(tmp);
                if (m_region1 == null)
                {
                    m_region1 = SecondRegion;
                    
                }
                else
                {
                    
                    m_result = Region.Union(m_region1, SecondRegion);
                    m_region1 = m_result[0];
                }


            }



            // With one part, the outline is read from m_region1, which is set even when no union
            // ran. Otherwise it comes from the first union piece, and the region's first contour
            // becomes the merged outline.
            if (StiffenersList.Count() == 1)
            {
                m_region1.RegenMode = regenType.RegenAndCompile;
                m_region1.Regen(0.01);
                m_etStiffener = m_region1.ContourList[0] as Entity;
                m_etStiffener.RegenMode = regenType.RegenAndCompile;
                m_etStiffener.Regen(0.01);
                
            }


            else if (m_result.Count() == 1)
            {
                
                Region tmpres = m_result[0] as Region;
                tmpres.RegenMode = regenType.RegenAndCompile;
                tmpres.Regen(0.01);
                m_etStiffener = tmpres.ContourList[0] as Entity;
                m_etStiffener.RegenMode = regenType.RegenAndCompile;
                m_etStiffener.Regen(0.01);
            }

            else
            {

                Region tmpres = m_result[0] as Region;
                tmpres.RegenMode = regenType.RegenAndCompile;
                tmpres.Regen(0.01);
                m_etStiffener = tmpres.ContourList[0] as Entity;
                m_etStiffener.RegenMode = regenType.RegenAndCompile;
                m_etStiffener.Regen(0.01);
                
            }

            return m_etStiffener;
        }

        /// <summary>
        /// Web_Area must be set before this call: it is subtracted from the total to give
        /// Stiffener_Area and then cleared to zero. If the entity has no vertices, only the stored
        /// entity and its regeneration change.
        /// </summary>
        public virtual void Calculate(Entity _entity)
        {
            m_etStiffener = _entity;
            m_etStiffener.RegenMode = regenType.RegenAndCompile;
            m_etStiffener.Regen(0.01);
            double a, b, d, h, p, x, y, z, aa;
            devDept.Geometry.MomentOfInertia ww,  tt;
            Line td = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "dwtop") as Line;
            Line tb = StiffenersList[0].CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString() == "dwbottom") as Line;
            if (m_etStiffener.Vertices != null)
            {
                AreaProperties ap = new AreaProperties(Plane.YZ, m_etStiffener.Vertices);
                m_totalArea =ap.Area;
                m_stiffenerArea = m_totalArea - m_webArea;
                m_webArea = 0;
                // Depth is the distance from the end of the dwtop line to the start of the
                // dwbottom line on the first part, so both tagged lines must exist.
                m_depth = Point3D.Distance(td.EndPoint, tb.StartPoint);
                
                ap.GetResults(ap.Area, ap.Centroid, out a, out b, out d, out h, out p, out x, out y, out z, out aa, out ww, out tt);
                
                m_zbar = ap.Centroid.Z;
                m_ybar = ap.Centroid.Y;
                // Iyy takes the Iz component of the centroidal result and Izz takes Iy. The
                // product term subtracts area times centroid Y times centroid Z from aa.
                m_Iyy = tt.Iz;
                m_Izz = tt.Iy;
                m_Iyz = aa - ap.Area* ap.Centroid.Y* ap.Centroid.Z;
                
                
                // Each modulus divides the absolute inertia by the distance from the centroid to
                // the bounding box edge. With Iz 1000, centroid Y 30 and a box Y range of 10 to
                // 80, top is 1000/20 = 50 and bottom is 1000/50 = 20. A zero distance gives
                // infinity.
                m_topSM = Math.Abs(tt.Iz) / (ap.Centroid.Y - m_etStiffener.BoxMin.Y);
                m_bottomSM = Math.Abs(tt.Iz) / (m_etStiffener.BoxMax.Y - ap.Centroid.Y);

                // The larger Z distance is used: centroid Z 5 with a box Z range of -20 to 15
                // gives max(10, 25) = 25.
                m_smZZ = Math.Abs(tt.Iy) / Math.Max(m_etStiffener.BoxMax.Z - ap.Centroid.Z, ap.Centroid.Z - m_etStiffener.BoxMin.Z);
                
            }
        }
       /// <summary>
       /// This base version reports no plate area; being virtual, it can be overridden.
       /// </summary>
       public virtual double GetPlateArea()
        {
            return 0;
        }
        #endregion
    }
}
