/*
 * Plain record of one tank's limits, identity, location, connection and quantity fields, stored by
 * id in LDCSHelper.tankDefMap and LDCSShipProject.TankDefMap.
 */
namespace Csrs.DataModelEntities.Model
{
    public class LDCSTankDef
    {
        public float lmax;
        public float lmin;
        public string tankContentType;
        public int tankID;
        public string tankName;
        public string tankPosition;
        public float otFrameXlocEngRm;
        public string tankDesignType;
        public string tankLocation;
        public bool isConnected;
        public int connectedTankId;
        public bool isConnectDuplicated;
        /// <summary>
        /// Starts empty rather than null, unlike the other string fields.
        /// </summary>
        public string bulkHeadName = "";
        public float vFull;
        public float VH;
        public float H;
        public float MH;
        public float MHD;
    }

}
