/*
 * Builds a stiffener cross-section in the YZ plane: a web, plus a flange outline on one side of
 * the web top that is turned by an inclination angle, closed either straight across the base or
 * through attached plate points. It then derives section properties from that outline. The
 * overrides share inherited state (Vertices, PlateVertices, CurveList, TopPoint, RootPoint) and
 * depend on call order: dimensions are corrected before ExtractDataPoint builds the ten vertices,
 * CheckPlate and BuildShapeUsingPoints index those vertices, and Calculate reads TopPoint, which
 * only BuildShapeUsingPoints sets.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;

namespace Csrs.StiffenerLibrary
{
    /// <summary>
    /// 縦骨配置状態を考慮したAdded Only To External(AOTEProfile)
    /// </summary>
    public partial class AOTEProfile : TProfile
    {
        /// <summary>
        /// プロフィールのコンストラクタ
        /// </summary>
        public AOTEProfile(double tw, double dw, double bf, double tf, double df, double a, double wc = 0, double fc = 0,
            double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90)
            : base()
        {
            Dw = dw;
            Tw = tw;
            Tf = tf;
            Bf = bf;
            Df = df;
            // The input angle a in degrees is stored as (360 - a) in radians; a = 90 gives 270°,
            // i.e. 3π/2.
            Inclination_Angle = (360 - a) * (Math.PI / 180);
            Pb = pb;
            Pt = pt;
            Pc = pc;
            Wc = wc;
            Fc = fc;
            WorkDirection = wd;
            FangleDirection = fd;
            RootPoint = rootpoint;
            Angle = angle;
            setMaterialRadius();
        }

        #region privateVariables

        /// <summary>
        /// Backing field for Inclination_Angle, in radians as stored by the constructor.
        /// </summary>
        private double m_angle;
        private double m_fangle;

        #endregion
        #region publicVariables

        //モーデルにプロフィールの折れ曲がり角度
        public double Inclination_Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }
        //実計算した時のプロフィールの折れ曲がり角度
        public double Actual_Inclination_Angle
        {
            get { return m_fangle; }
            set { m_fangle = value; }
        }
        #endregion

        /// <summary>
        /// 腐食代など考慮して材料形状確保のための調整
        /// </summary>
        public override void ApplyCorrosion()
        {
            // ウェブ腐食分の修正
            if (Wc != 0)
            {
                // Web corrosion removes Wc from the thickness and Wc/2 from the depth.
                Dw = Dw - Wc / 2;
                Tw = Tw - Wc;
                // The flange offset is corrected along the inclined direction; with a = 90 the
                // sine is -1, so Wc = 2 changes Df by -1.
                Df = Df + Wc / (2 * Math.Sin(Inclination_Angle));
            }
            // フランジ腐食分の修正
            if (Fc != 0)
            {
                // Flange corrosion removes Fc from the thickness and the width, and Fc/2 from the
                // offset.
                Tf = Tf - Fc;
                Df = Df - Fc / 2;
                Bf = Bf - Fc;
            }
        }
        /// <summary>
        /// plateの重心点や内面角点を抽出
        /// </summary>
        public override void ExtractDataPoint()
        {

            //中心線描く時に使用する基準点
            if (RootPoint == null)
                RootPoint = new Point3D(0, 0, 0);

            //プロフィールに節点を作る
            Vertices.Add(RootPoint);
            // Indices 1, 2 and 9 are the web corners (y = ±Tw/2, z = 0 or Dw). Index 3 is the web
            // top on the flange side and the pivot of the flange outline. Indices 4 to 8 bound the
            // flange strip between z = Dw-Df and Dw-Df+Bf, Tf wide. Later methods address these
            // points by index, so their order must not change.
            Vertices.Add(new Point3D(0, Tw / 2, 0) + RootPoint);
            Vertices.Add(new Point3D(0, Tw / 2, Dw) + RootPoint);
            Vertices.Add(new Point3D(0, -Tw / 2, Dw) + RootPoint);
            Vertices.Add(new Point3D(0, -Tw / 2, Dw - Df + Bf) + RootPoint);
            Vertices.Add(new Point3D(0, -(Tf + Tw / 2), Dw - Df + Bf) + RootPoint);
            Vertices.Add(new Point3D(0, -(Tf + Tw / 2), Dw) + RootPoint);
            Vertices.Add(new Point3D(0, -(Tf + Tw / 2), Dw - Df) + RootPoint);
            Vertices.Add(new Point3D(0, -Tw / 2, Dw - Df) + RootPoint);
            Vertices.Add(new Point3D(0, -Tw / 2, 0) + RootPoint);
            // Plate points are collected only after the ten profile vertices exist.
            ExtractPlateDataPoint();
        }
        /// <summary>
        /// plateの厚みを板厚値の半分に合わせる
        /// </summary>
        public override void CheckPlate()
        {
            // 基準点とウェブ下端の節点を板厚の半分だけ下げる
            CheckPlatePoints();
            // Vertices 1 and 9 were created as separate sums with RootPoint, so lowering RootPoint
            // does not move them; each is lowered explicitly to keep the web base at half the
            // plate thickness.
            RootPoint.Z -= Pt / 2;
            Vertices[1].Z -= Pt / 2;
            Vertices[9].Z -= Pt / 2;
        }
        /// <summary>
        /// 現在ある節点から、線を作成して、CompositeCurve
        /// </summary>
        public override void BuildShapeUsingPoints()
        {
            // Without plate points, the base is closed by the two half-width segments through
            // RootPoint, 0→1 here and 9→0 below.
            if (PlateVertices.Count == 0)
            {
                Line line12 = new Line(Vertices[0], Vertices[1]);
                CurveList.Add(line12);
            }

            Line line23 = new Line(Vertices[1], Vertices[2]);
            line23.EntityData = "dw1";
            CurveList.Add(line23);
            // The outer top of the web becomes TopPoint, which Calculate later uses as its top
            // reference.
            TopPoint = line23.EndPoint;

            Line line34 = new Line(Vertices[2], Vertices[3]);
            line34.EntityData = "tw1";
            CurveList.Add(line34);

            Line line45 = new Line(Vertices[3], Vertices[4]);
            Line line56 = new Line(Vertices[4], Vertices[5]);
            Line line67 = new Line(Vertices[5], Vertices[6]);
            Line line78 = new Line(Vertices[6], Vertices[7]);
            Line line89 = new Line(Vertices[7], Vertices[8]);
            Line line91 = new Line(Vertices[8], Vertices[3]);

            // The flange loop starts and ends at vertex 3, so rotating it about that point keeps
            // it attached to the web top.
            CompositeCurve line = new CompositeCurve(line45, line56, line67, line78, line89, line91);

            line.EntityData = "curve";
            line.Regen(0.001);
            // Only the curve is turned about the section-plane normal; the Vertices list keeps the
            // unrotated coordinates.
            line.Rotate(Inclination_Angle, Plane.YZ.AxisZ, Vertices[3]);
            CurveList.Add(line);

            Line line310 = new Line(Vertices[3], Vertices[9]);
            line310.EntityData = "dw2";
            CurveList.Add(line310);

            // With plate points, the outline closes through four of them: 9 → P0 → P1 → P2 → P3 →
            // 1, so at least four are required.
            if (PlateVertices.Count == 0)
            {
                Line line101 = new Line(Vertices[9], Vertices[0]);
                CurveList.Add(line101);
                return;
            }

            Line line10t1 = new Line(Vertices[9], PlateVertices[0]);
            line10t1.EntityData = "pt1";
            CurveList.Add(line10t1);

            Line linet12 = new Line(PlateVertices[0], PlateVertices[1]);
            linet12.EntityData = "pt2";
            CurveList.Add(linet12);

            Line linet23 = new Line(PlateVertices[1], PlateVertices[2]);
            linet23.EntityData = "pt3";
            CurveList.Add(linet23);

            Line linet34 = new Line(PlateVertices[2], PlateVertices[3]);
            linet34.EntityData = "pt4";
            CurveList.Add(linet34);

            Line linet41 = new Line(PlateVertices[3], Vertices[1]);
            linet41.EntityData = "pt5";
            CurveList.Add(linet41);


        }
        /// <summary>
        /// 断面性能を取得する
        /// </summary>
        public override void Calculate()
        {
            if (Vertices != null)
            {
                double Area_X = default(double), Area_Xx = default(double), Area_Xy = default(double),
                    Area_Xz = default(double), Area_Xyy = default(double), Area_Xzz = default(double), Area_Xxy = default(double),
                    Area_Xxz = default(double), Area_Xyz = default(double);
                MomentOfInertia my_moment, central_moment;
                AreaProperties alt_shape = new AreaProperties(Plane.YZ, Vertices);
                Area = alt_shape.Area;
                // d1 is the vertical distance from the centroid to the top of the web.
                d1 = TopPoint.Z - alt_shape.Centroid.Z;
                distance_to_Top = TopPoint;
                Distance = Point3D.Distance(distance_to_Top, RootPoint);
                alt_shape.GetResults(alt_shape.Area, alt_shape.Centroid,
                   out Area_X, out Area_Xx, out Area_Xy, out Area_Xz, out Area_Xyy, out Area_Xzz, out Area_Xxy,
                    out Area_Xxz, out Area_Xyz, out my_moment, out central_moment);
                CentroidY = alt_shape.Centroid.Y;
                CentroidZ = alt_shape.Centroid.Z;
                Iy = central_moment.Iy;
                Iz = central_moment.Iz;
                // The product of inertia is moved to the centroid by subtracting A·yc·zc from the
                // integral about the origin.
                Izy = Area_Xyz - alt_shape.Area * alt_shape.Centroid.Y * alt_shape.Centroid.Z;
                // Section moduli are the central moment divided by the centroid's distance to the
                // bottom and top of the bounding box.
                Py1 = Math.Abs(central_moment.Iy) / (alt_shape.Centroid.Z - BoxMin.Z);
                Py2 = Math.Abs(central_moment.Iy) / (BoxMax.Z - alt_shape.Centroid.Z);
                // For Pz the larger of the two y-distances is used, which gives the smaller
                // modulus.
                Pz = Math.Abs(central_moment.Iz) / Math.Max(BoxMax.Y - alt_shape.Centroid.Y, alt_shape.Centroid.Y - BoxMin.Y);
                Web_Ose = 0;
                // Angle is in degrees. With the default 90, both (90 - Angle) terms are 0, so the
                // formula reduces to Tw + Bf/2 + tan 30° ≈ Tw + Bf/2 + 0.577.
                Fplate = Tw + (Dw / 2) * Math.Tan((90 - Angle) * Math.PI / 180) * Math.Tan(Math.PI / 6) + (Bf / 2 + Math.Cos((90 - Angle) * Math.PI / 180) * Math.Tan(Math.PI / 6));

                double[] p = { TopPoint.X, TopPoint.Y, TopPoint.Z };
                GetFlangeWebArea(p);

            }
        }

        /// <summary>
        /// 断面計算用のWebの面積出力
        /// </summary>
        protected override double GetWebArea()
        {
            // The web is the quadrilateral 1-2-3-9, repeated at 1 to close it. With Tw = 10 and Dw
            // = 200 its area is 2000, or 2060 after CheckPlate has lowered the base by Pt/2 = 6.
            List<Point3D> VP = new List<Point3D>();
            VP.Add(Vertices[1]);
            VP.Add(Vertices[2]);
            VP.Add(Vertices[3]);
            VP.Add(Vertices[9]);
            VP.Add(Vertices[1]);
            AreaProperties web = new AreaProperties(Plane.YZ, VP);
            return web.Area;
        }
        /// <summary>
        /// 修正用プロフィールの折れ曲がり部分を回転する。
        /// </summary>
        public override void FlangeRotation()
        {
            if (FangleDirection)
            {
                // The second point lies on the web centreline at the web top, because vertex 3 is
                // offset by -Tw/2 in y.
                Point3D rotation_point = Vertices[3] + new Point3D(0, Tw / 2.0, 0);
                base.Rotate(Math.PI, RootPoint, rotation_point);

            }
        }
        /// <summary>
        /// 修正用プロフィールの端面部分を回転
        /// </summary>
        public override void WebRotation()
        {
            // The pair of points passed to Rotate depends on whether plate points exist: plate
            // points 1 and 2 if they do, otherwise the web base corners 1 and 9.
            if (WorkDirection && PlateVertices.Count > 0)
            {
                Rotate(Math.PI, PlateVertices[1], PlateVertices[2]);
            }
            else if (WorkDirection && PlateVertices.Count == 0)
            {
                Rotate(Math.PI, Vertices[1], Vertices[9]);
            }

        }
        /// <summary>
        /// Flangeの角点座標を解き、おそ面積を求める
        /// </summary>
        public override double[] GetwebFlangeArea(double m_tw)
        {
            // Element 1 is Act_Gc and element 0 is Zc - Act_Gc; the m_tw argument does not enter
            // the result.
            double[] getValueFromFlage = { 0, Act_Gc };

            getValueFromFlage[0] = Zc - Act_Gc;

            return getValueFromFlage;
        }

    }
}
