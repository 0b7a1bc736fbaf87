/*
 * Validates one edited row of compartment information against the frame table held by the Root
 * object resolved from the container. Validate unpacks its argument array into fields, looks up
 * the edited property name in a handler dictionary built by the constructor, and runs the matching
 * handler. The start and end frame handlers first check the edited frame against the lowest and
 * highest frame numbers in the frame table. Only when that passes do they check that the start
 * frame lies below the end frame. Results are strings: "N0000" means no error, and anything else
 * is a message prefixed with a label.
 */
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelEntities.Model.BasicData.Validation
{
    public class CompartmentValidator : IValidator
    {


        /// <summary>
        /// Argument array from the last Validate call; elements 0, 3 and 4 are read.
        /// </summary>
        private object[] m_FrameNos;

        CompartmentInformation _compart = new CompartmentInformation();

        /// <summary>
        /// The compartment row the validator checks (the first input of Validate sets it too).
        /// </summary>
        public CompartmentInformation Compartment
        {
            get { return _compart; }
            set { _compart = value; }
        }

        /// <summary>
        /// Frame values copied from the row by Validate.
        /// </summary>
        private double? m_StrFrame;

        private double? m_EndFrame;

        /// <summary>
        /// Zero-based row position, shown in messages as m_Index + 1.
        /// </summary>
        private int m_Index;

        /// <summary>
        /// Name of the edited property; it selects the handler and is inserted into range error
        /// messages.
        /// </summary>
        private string m_Key;

        private string _strKey;

        private delegate string PropChngDelagte();

        private PropChngDelagte m_startFrameChngDelegate;

        private PropChngDelagte m_endFrameChngDelegate;

        private PropChngDelagte m_CompIDChngDelegate;

        private PropChngDelagte m_CompTypeChngDelegate;

        /// <summary>
        /// Maps a property name to the handler Validate runs; a name not found here makes Validate
        /// return null.
        /// </summary>
        private Dictionary<string, PropChngDelagte> m_PropertyChangedDecisions = new Dictionary<string, PropChngDelagte>();

        public CompartmentValidator()
        {
            m_startFrameChngDelegate = new PropChngDelagte(OnStartFrameChanged);

            m_endFrameChngDelegate = new PropChngDelagte(OnEndFrameChanged);

            m_CompIDChngDelegate = new PropChngDelagte(OnCompIDChanged);

            m_CompTypeChngDelegate = new PropChngDelagte(OnCompTypeChanged);

            m_PropertyChangedDecisions.Add("StartFrame", m_startFrameChngDelegate);

            m_PropertyChangedDecisions.Add("EndFrame", m_endFrameChngDelegate);

            m_PropertyChangedDecisions.Add("CompartmentType", m_CompTypeChngDelegate);

            m_PropertyChangedDecisions.Add("CompartmentID", m_CompIDChngDelegate);

            // Key "Z" shares the compartment type handler.
            m_PropertyChangedDecisions.Add("Z", m_CompTypeChngDelegate);

            // Label prefixed to each error string this class returns.
            _strKey = "Compartment Information: ";
        }

        public string OnCompTypeChanged()
        {
            if (_compart.CompartmentType != null && _compart.CompartmentType.ToString().Contains("mandatory input"))
            {
                _compart.CompartmentType.ToString().Remove(0);
            }

            return "N0000";
        }

        public string OnStartFrameChanged()
        {
            return CheckStrFrameRange();
        }

        public string OnEndFrameChanged()
        {
            return CheckEndFrameRange();
        }

        public string OnCompIDChanged()
        {
            return "N0000";
        }

        /// <summary>
        /// Zero IDs are skipped, and any nonzero ID seen more than once yields the message looked
        /// up for G0022; for example, IDs 0, 0, 1, 2, 2 report an error because of ID 2.
        /// </summary>
        private string CheckDupforCompID()
        {
            string strValid = string.Empty;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var comp = (from c in root.CompartmentInformationModel.CompInfoColl.AsEnumerable() where Convert.ToInt32(c.CompartmentID) != 0 group c by Convert.ToInt32(c.CompartmentID) into g where g.Count() > 1 select g.Key);

            strValid = "N0000";
            if (comp.Count() > 0)
            {
                strValid = CsrsFrameworkHelper.GetErrorMessage("G0022");
            }
            if (strValid != "N0000")
                return _strKey + strValid;

            return strValid;

        }

        public string Validate(object frameValues)
        {
            // Any other argument type leaves m_FrameNos holding the array from the previous call.
            if (frameValues.GetType() == typeof(Object[]))
            {
                m_FrameNos = frameValues as object[];
            }

            // Element 0 must be a CompartmentInformation; it replaces the Compartment property, so
            // later handlers read this row.
            _compart = m_FrameNos[0] as CompartmentInformation;
            m_StrFrame = _compart.StartFrame.Nvalue;
            m_EndFrame = _compart.EndFrame.Nvalue;

            // Element 3 is converted to the row index and element 4 is the property key.
            m_Index = Convert.ToInt32(m_FrameNos[3]);

            m_Key = m_FrameNos[4] as string;

            if (m_PropertyChangedDecisions.ContainsKey(m_Key))
            {
                return m_PropertyChangedDecisions[m_Key]();
            }

            return null;
        }


        /// <summary>
        /// Runs the start/end order check only once an argument array has been stored.
        /// </summary>
        private string validateFrameNumbers()
        {
            string sMsgID = "N0000";
            if (m_FrameNos != null)
            {
                return CheckForLimits();
            }

            return sMsgID;
        }

        private string CheckForLimits()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            string ID = "N0000";
            if (root.FrameTableModel.FLCollection != null && (root.FrameTableModel.FLCollection).Count > 0)
            {


                // The first and last entries are taken as the lowest and highest frame numbers,
                // which relies on FLCollection being in frame order.
                int nTotalFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[0].FrameNumber);
                int nMaxFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[root.FrameTableModel.FLCollection.Count - 1].FrameNumber);
                // A start frame not below the end frame is an error; with start 40, end 30 and
                // m_Index 2, the message is formatted with 40, 30 and row 3.
                if (_compart.StartFrame.Nvalue != null && _compart.EndFrame.Nvalue != null
                    && _compart.StartFrame.Nvalue >= _compart.EndFrame.Nvalue && !(_compart.StartFrame.Nvalue == null) && !(_compart.StartFrame.Nvalue == null))
                {
                    ID = string.Format(CsrsFrameworkHelper.GetErrorMessage("G00013"), _compart.StartFrame.Nvalue, _compart.EndFrame.Nvalue, m_Index + 1);

                }
                else if (_compart.StartFrame.Nvalue == null && _compart.StartFrame.Nvalue != null && nTotalFrame < _compart.StartFrame.Nvalue && nMaxFrame > _compart.StartFrame.Nvalue && _compart.StartFrame.Nvalue < _compart.EndFrame.Nvalue)
                {
                    _compart.StartFrame.Nvalue = null;
                }
                else if (_compart.EndFrame.Nvalue == null && _compart.EndFrame.Nvalue != null && Convert.ToDouble(nMaxFrame) > m_EndFrame && Convert.ToDouble(nTotalFrame) < m_EndFrame && _compart.StartFrame.Nvalue < _compart.EndFrame.Nvalue)
                {
                    _compart.EndFrame.Nvalue = null;
                }

            }
            // Only an error gets the label; success returns "N0000" unchanged.
            if (ID != "N0000")
                return _strKey + ID;

            return ID;

        }

        /// <summary>
        /// Checks the start frame against the frame table's bounds. With an empty or missing table,
        /// or no argument array, it skips straight to the order check.
        /// </summary>
        private string CheckStrFrameRange()
        {
            string sMsgID = "N0000";

            if (m_FrameNos != null)
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                bool FramesExist = root.FrameTableModel.FLCollection != null;
                if (root.FrameTableModel.FLCollection != null && (root.FrameTableModel.FLCollection).Count > 0)
                {


                    int nTotalFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[0].FrameNumber);
                    int nMaxFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[root.FrameTableModel.FLCollection.Count - 1].FrameNumber);

                    int? StartFrame = _compart.StartFrame.Nvalue;
                    // A null StartFrame makes both lifted comparisons false, so no range message
                    // is produced. With frames numbered 0 to 100, a start of -5 gives G00021 and a
                    // start of 120 gives G00018.
                    if (FramesExist && StartFrame < nTotalFrame)
                    {
                        sMsgID = CsrsFrameworkHelper.GetErrorMessage("G00021");
                    }
                    else if (FramesExist && StartFrame > nMaxFrame)
                    {
                        sMsgID = CsrsFrameworkHelper.GetErrorMessage("G00018");
                    }
                }
            }

            if (sMsgID != "N0000")
            {

                // Range errors also carry the property name between the label and the message.
                return _strKey + m_Key + sMsgID;

            }
            // A start frame inside the table's range goes on to the start/end order check.
            return validateFrameNumbers();

        }

        /// <summary>
        /// Mirror of CheckStrFrameRange for the end frame.
        /// </summary>
        private string CheckEndFrameRange()
        {
            string sMsgID = "N0000";

            if (m_FrameNos != null)
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                bool FramesExist = root.FrameTableModel.FLCollection != null;
                if (root.FrameTableModel.FLCollection != null && root.FrameTableModel.FLCollection.Count > 0)
                {

                    int nTotalFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[0].FrameNumber);
                    int nMaxFrame = Convert.ToInt32(root.FrameTableModel.FLCollection[root.FrameTableModel.FLCollection.Count - 1].FrameNumber);

                    int? EndFrame = _compart.EndFrame.Nvalue;
                    // The upper bound is tested first here; with frames 0 to 100, an end of 150
                    // gives G00018 and an end of -1 gives G00021.
                    if (FramesExist && EndFrame > nMaxFrame)
                    {
                        sMsgID = CsrsFrameworkHelper.GetErrorMessage("G00018");
                    }
                    else if (FramesExist && EndFrame < nTotalFrame)
                    {
                        sMsgID = CsrsFrameworkHelper.GetErrorMessage("G00021");
                    }
                }
            }
            if (sMsgID != "N0000")
            {

                return _strKey + m_Key + sMsgID;

            }

            // An end frame within range still has to pass the start/end order check.
            return validateFrameNumbers();
        }
    }
}
