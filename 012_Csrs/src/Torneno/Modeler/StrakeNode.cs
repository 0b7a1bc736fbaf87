/*
 * A 3D point that also carries a string id and two dictionaries keyed by string, one of flags and
 * one of numbers. The dictionaries are not created by the constructor. InitAngleList must run
 * before the angle dictionary is written, and GetAngleCollection returns that same dictionary
 * rather than a new one.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    internal partial class StrakeNode : Point3D
    {
        /// <summary>
        /// Unique Id for each Node
        /// Generated For Frame JSON
        /// </summary>
        public string NodeId
        {
            get { return nodeId; }
            set { nodeId = value; }
        }

        public Dictionary<string, bool> NodeConnectivityList
        {
            get { return nodeConnectivityList; }
            set { nodeConnectivityList = value; }
        }

        public Dictionary<string, double> NodeConnectivityListAngle
        {
            get { return nodeConnectivityListAngle; }
            set { nodeConnectivityListAngle = value; }
        }

        private string nodeId;

        private Dictionary<string, bool> nodeConnectivityList;

        private Dictionary<string, double> nodeConnectivityListAngle;

        /// <summary>
        /// Only the coordinates are set here; the id and both dictionaries stay null.
        /// </summary>
        public StrakeNode(double p, double p_2, double p_3) : base(p, p_2, p_3) { }

        /// <summary>The directions (degrees) to the neighbouring junctions, by their ids.</summary>
        public Dictionary<string, double> GetAngleCollection() => NodeConnectivityListAngle;

        /// <summary>
        /// Discards any existing angle entries in favour of an empty dictionary.
        /// </summary>
        public void InitAngleList()
        {
            NodeConnectivityListAngle = new Dictionary<string, double>();
        }
    }
}
