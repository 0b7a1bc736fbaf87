#region USING DIRECTIVES

using System;

using Csrs.Common.Interfaces;

using Microsoft.Practices.Unity;

    #endregion

    namespace Csrs.RuleEngine
    {
        /// <summary>
        /// Provides helper methods like calculating angle between two EPPs and so on.
        /// </summary>
        public class Utility
        {
            #region PRIVATE DATAMEMBER DECLARATIONS

            /// <summary>
            /// Resolved once when the type is first used and shared by every call.
            /// </summary>
            private static IResourceProvider m_resourceProvider = Csrs.Common.UnityInitializer.GetContainer().Resolve<IResourceProvider>();

        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// GetAngleBetEppAndHorizontalPlane
        /// Calculates the angle between two EPPs and the horizontal plane with the given coordinates
        /// Args:
        /// x1, y1 - coordinates of start point
        /// x2, y2 - coordinates of end point
        /// Return:
        /// The calculated angle
        /// </summary>
        public static double GetAngleBetEppAndHorizontalPlane(double x1, 
                                                              double y1, 
                                                              double x2, 
                                                              double y2)
        {
            // Results are measured counterclockwise from the positive x direction, in radians,
            // within [0, 2*PI).
            double AX = x2 - x1;
            double AY = y2 - y1;
            double angle = 0;

            // Coincident points define no line and are reported as angle 0.
            if (AX == 0 && AY == 0)
            {
                angle = 0;
            }
            else if (AX < 0 && AY == 0)
            {
                angle = Math.PI;
            }
            else if (AX > 0 && AY == 0)
            {
                angle = 0.0;
            }
            else if (AX == 0 && AY > 0)
            {
                angle = Math.PI / 2;
            }
            else if (AX == 0 && AY < 0)
            {
                angle = 3 * Math.PI / 2;
            }
            else if (AX > 0 && AY > 0)
            {
                angle = Math.Atan(AY / AX);
            }
            else if (AX < 0 && AY > 0)
            {
                angle = Math.Atan(AY / AX) + Math.PI;
            }
            else if (AX < 0 && AY < 0)
            {
                // Both differences are negative, so their ratio is positive and Atan lands in the
                // first quadrant; adding PI moves it to the third, so AX = -1, AY = -1 gives PI/4
                // + PI = 5*PI/4.
                angle = Math.Atan(AY / AX) + Math.PI;
            }
            else if (AX > 0 && AY < 0)
            {
                // Atan gives a value in (-PI/2, 0) here, so adding a full turn keeps the result in
                // [0, 2*PI); for AX = 1, AY = -1 this gives -PI/4 + 2*PI = 7*PI/4.
                angle = Math.Atan(AY / AX) + 2 * Math.PI;
            }
            else
            {
                // Only reached when a difference is NaN, since every other sign combination is
                // handled above; such input yields 0.
                angle = 0.0;
            }
            return angle;
        }

        /// <summary>
        /// GetLocalizeDescriptionForEnumeration
        /// </summary>
        /// <param name="resourceName">
        /// Resource name
        /// </param>
        /// <param name="key">
        /// Key
        /// </param>
        /// <param name="tolower">
        /// Tolower
        /// </param>
        /// <returns>
        /// localized
        /// </returns>
            public static string GetLocalizeDescriptionForEnumeration(string resourceName,
                                                                      string key,
                                                                      bool tolower = false)
        {
            // The file is opened on each call, so the last resourceName given decides which file
            // later lookups read.
            m_resourceProvider.Initialize(resourceName);
            if (!string.IsNullOrEmpty(key))
            {
                if (m_resourceProvider != null && m_resourceProvider.GetString(key) != null)
                {
                    if (tolower)
                        return m_resourceProvider.GetString(key).ToString().ToLower();

                    return m_resourceProvider.GetString(key).ToString();
                }
            }
            // An empty or null key, or a key not found, returns an empty string rather than null.
            return string.Empty;
        }

        /// <summary>The EPPs the stiffener of the section is attached to.</summary>
        public static System.Collections.Generic.List<int> GetAttachedEPPIDs(int sectionId, int stiffenerId)
        {
            var section = Csrs.DataModelModule.ModelManager.GetSection(sectionId);
            return section?.EppListForStiffenerID != null && section.EppListForStiffenerID.TryGetValue(stiffenerId, out var eppIds) ? eppIds : null;
        }

        /// <summary>The coordinates of the nodes, three per node (x, y, z).</summary>
        public static double[] GetVertices(System.Collections.Generic.List<Csrs.DataModel.Entities.Node> nodes)
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(nodes, n => new[] { n.X.Value, n.Y.Value, n.Z.Value }));
        }
        #endregion
    }
}
