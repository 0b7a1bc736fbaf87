/*
 * Handles inserting, seeding and deleting rows of the aft/fore frame spacing table. Insert and
 * delete handlers take grid row event arguments and hand new rows to
 * webFrameTableWorker.InsertValues. On delete, the affected frames are passed to ValuesChange.
 * ValidateOnDelete then checks the neighbouring rows, and DeleteFramTypeWebFLCollection marks
 * constraint locations that fall inside the deleted row's frame range. AddDefualtAftForeSide seeds
 * a single row only when the collection exists and is still empty.
 */
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class WebFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private void ExecuteInsertAftForeSide(object p_objParameter)
        {
            var args = p_objParameter as CsrsRowInsertingEventArgs;
            // In "Paste" mode the handler returns before any new row reaches the worker.
            if (Webframespacingtabselectedindex == "Paste") return;

            if (WebFrameSpacings != null &&
                WebFrameSpacings.Count != 0)
            {
                int recordIndex = args.TargetRowIndex;
                // The two position checks are independent: a row inserted below is always
                // initialised, but a row inserted above is initialised only when the target index
                // is greater than 0, so inserting above the first row skips InsertValues here.
                if ((args.Position) == (EnumInsert.BELOW))
                {
                    var m_webFrameSpacings = args.NewRow as WebFrameSpacing;
                    webFrameTableWorker.InsertValues(m_webFrameSpacings, m_webFrameTableModel);
                }
                if (recordIndex > 0 && args.Position == EnumInsert.ABOVE)
                {
                    var m_webFrameSpacings = args.NewRow as WebFrameSpacing;
                    webFrameTableWorker.InsertValues(m_webFrameSpacings, m_webFrameTableModel);
                }
            }
        }
        public void AddDefualtAftForeSide()
        {
            if (WebFrameSpacings != null)
            {
                if (WebFrameSpacings.Count == 0)
                {
                    var m_webFrameSpacings = webFrameTableWorker.AddWebFrame();
                    webFrameTableWorker.InsertValues(m_webFrameSpacings, m_webFrameTableModel);
                    // Both attribute sets start from 0, and the aft frame is tagged with the
                    // HARDENEDBATH input type before the row joins the collection.
                    webFrameTableWorker.SetAttributesValues(m_webFrameSpacings.AftFrameAttributes, 0);
                    webFrameTableWorker.SetAttributesValues(m_webFrameSpacings.ForeFrameAttributes, 0);
                    ValuesChange(m_webFrameSpacings.m_ftFrameAft, EnumInputType.HARDENEDBATH);
                    WebFrameSpacings.Add(m_webFrameSpacings);
                }
            }
        }

        private void ExecuteDeleteAftForeSide(object p_objParameter)
        {
            var args = p_objParameter as CsrsRowDeletingEventArgs;
            int recordIndex = args.TargetRowIndex;
            var m_webFrameSpacings = args.Record as WebFrameSpacing;
            // The deleted row's aft frame, fore frame, attributes and the worker's constraint type
            // are all passed to ValuesChange before the neighbouring rows are checked.
            ValuesChange(m_webFrameSpacings.m_ftFrameAft);
            ValuesChange(m_webFrameSpacings.m_ftFrameFore);
            ValuesChange(m_webFrameSpacings.Attributes);
            ValuesChange(webFrameTableWorker.GetConstraintType());

            // ValidateOnDelete reads the row at recordIndex, so the record must still be in
            // WebFrameSpacings at that index when this runs.
            ValidateOnDelete(WebFrameSpacings, recordIndex, FrameType.AftForeSide);
        }

        private void ValidateOnDelete(ObservableCollectionExtention<WebFrameSpacing> _frameSpacing, int p_intRecordIndex, FrameType _fType)
        {
            if (p_intRecordIndex > 0)
            {
                // The previous row's fore frame is flagged when it is valid and lies above its own
                // aft frame, for example aft 10 and fore 20.
                if (_frameSpacing[p_intRecordIndex - 1].m_ftFrameFore.FrameNum != null
                    && _frameSpacing[p_intRecordIndex - 1].m_ftFrameFore.IsValid)
                {
                    if (_frameSpacing[p_intRecordIndex - 1].m_ftFrameFore.FrameNum >
                        _frameSpacing[p_intRecordIndex - 1].m_ftFrameAft.FrameNum)
                    {
                        ValuesChange(_frameSpacing[p_intRecordIndex - 1].m_ftFrameFore);
                    }
                }
            }
            // This block runs only when the deleted row has rows on both sides. With 3 rows, only
            // index 1 qualifies.
            if (!(p_intRecordIndex <= 0 || p_intRecordIndex == _frameSpacing.Count - 1))
            {
                if (_frameSpacing[p_intRecordIndex - 1].m_ftFrameFore.FrameNum != null
                    && _frameSpacing[p_intRecordIndex + 1].m_ftFrameAft.IsValid)
                {
                    if (_frameSpacing[p_intRecordIndex + 1].m_ftFrameAft.FrameNum <
                        _frameSpacing[p_intRecordIndex + 1].m_ftFrameFore.FrameNum)
                    {
                        // The next row's aft frame is flagged when the previous fore frame lies
                        // below it. For example, previous fore 20, next aft 25 and next fore 40
                        // meet every condition.
                        if (_frameSpacing[p_intRecordIndex - 1].m_ftFrameFore.FrameNum <
                            _frameSpacing[p_intRecordIndex + 1].m_ftFrameAft.FrameNum)
                        {
                            ValuesChange(_frameSpacing[p_intRecordIndex + 1].m_ftFrameAft);
                        }
                    }
                }
            }
            // The deleted row's aft and fore FrameNumber values are the inclusive bounds of the
            // range passed on.
            DeleteFramTypeWebFLCollection(_fType, _frameSpacing[p_intRecordIndex].m_ftFrameAft.FrameNumber, _frameSpacing[p_intRecordIndex].m_ftFrameFore.FrameNumber);
        }

        private void DeleteFramTypeWebFLCollection(FrameType _fType, int iStartFrame, int iEndFrame)
        {
            if (m_webFrameTableModel.WebFrameConstraint != null)
            {
                // Nothing is changed unless the constraint reports information for this frame type
                // and returns a non-null location list.
                if (m_webFrameTableModel.WebFrameConstraint.ConstraintInfo(_fType))
                {
                    var _WebLoc = m_webFrameTableModel.WebFrameConstraint.GetConstraintType(_fType);

                    if (_WebLoc == null)
                    {
                        return;
                    }
                    // Every constraint location of this frame type within the deleted row's frames
                    // gets its DeleteCount raised by one.
                    _WebLoc.Where(temp => temp.FrameNumber.Value >= iStartFrame && temp.FrameNumber.Value <= iEndFrame).ToList().ForEach(temp => temp.DeleteCount = temp.DeleteCount + 1);
                }
            }
        }
    }
}
