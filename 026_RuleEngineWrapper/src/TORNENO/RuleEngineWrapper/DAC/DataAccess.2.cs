using System.Collections.Generic;
using Csrs.DataModel.Entities;
using CSRS.DAC;
using CSRS.HDF;

namespace TORNENO.RuleEngineWrapper.DAC
{
    // DataAccess members the callers use that DataAccess.cs does not hold, over the FE model
    // database and result store of the rule engine (stand-in: stubs/RuleEngine).
    public partial class DataAccess
    {
        /// <summary>Sets the error code of the last call; 0 clears the error.</summary>
        private void fillErrMsg(int code)
        {
            errCode_ = code;
            addErrMsg_ = null;
        }

        public bool femDBOpened()
        {
            return FemDb.Opened;
        }

        public bool openFemDB()
        {
            FemDb.Opened = true;
            return true;
        }

        public void closeFemDB()
        {
            FemDb.Opened = false;
        }

        /// <summary>
        /// Adds the stiffener net properties of the FE model database to netList: those mapped onto
        /// the model from another model when mapped is set, else the model's own.
        /// </summary>
        public bool getNetPropList(List<StiffenerNetProperties> netList, bool mapped)
        {
            fillErrMsg(0);
            foreach (NetAttr a in mapped ? FemDb.MappedNetAttrs : FemDb.NetAttrs)
            {
                netList.Add(new StiffenerNetProperties
                {
                    ProfileName = a.ProfileName, Stiffener_prop_type = a.PropType, Area = a.Area, I1 = a.I1, I2 = a.I2, I12 = a.I12,
                    Yoffset = a.Yoffset, Zoffset = a.Zoffset, J = a.J, DW = a.Dw, Corrosion = a.Corrosion, ZTop = a.ZTop,
                    ZBtm = a.ZBtm, Yc = a.Yc, Xc = a.Xc, Web_Area = a.WebArea,
                });
            }
            return true;
        }

        /// <summary>Writes the given net properties back over the model's own, matched by profile name.</summary>
        public bool updateNetPropList(List<StiffenerNetProperties> netList)
        {
            fillErrMsg(0);
            foreach (StiffenerNetProperties p in netList)
            {
                NetAttr a = FemDb.NetAttrs.Find(n => n.ProfileName == p.ProfileName);
                if (a == null)
                    FemDb.NetAttrs.Add(a = new NetAttr { ProfileName = p.ProfileName });
                a.PropType = p.Stiffener_prop_type; a.Area = p.Area; a.I1 = p.I1; a.I2 = p.I2; a.I12 = p.I12;
                a.Yoffset = p.Yoffset; a.Zoffset = p.Zoffset; a.J = p.J; a.Dw = p.DW; a.Corrosion = p.Corrosion;
                a.ZTop = p.ZTop; a.ZBtm = p.ZBtm; a.Yc = p.Yc; a.Xc = p.Xc; a.WebArea = p.Web_Area;
            }
            return true;
        }
    }
}
