/*
 * Routes grid menu commands and grid selection changes, and keeps the numbering and input types of
 * web frame spacing rows consistent. A selection change sends the selected grid collection to
 * GraphicsModelLoader, then reports how long that took in the output window. Each frame spacing
 * row holds values that carry an InputType flag, and SetInputType, SetAftForeInputtype and
 * ReArrangeInputType set these flags. SetFrameSpacing fills a new row numbered one past a given
 * maximum id. AddDefaults chooses the frame tables to add from the ship type, then adds the aft
 * lower table and both container tables for every ship type.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Common = Csrs.Common.Base;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Define the view model of Web Frame Table.
    /// </summary>
    public partial class WebFrameTableViewModel : Common.Base.BaseViewModel, INotifyPropertyChanged
    {
        private void ProcessMenuClick(object p_objParameter)
        {
            // The parameter must be a list whose first item names an entry in m_DGManipulations
            // and whose second item is an int passed to that entry. A list of any other shape
            // throws a cast or key exception.
            List<object> parameter = (List<object>)p_objParameter;
            m_DGManipulations[parameter[0].ToString()]((int)parameter[1]);

        }

        private void ValidateFrameSpacing(Object p_objParameter)
        {
        }

        /// <summary>
        /// Method to set the drawing region 
        /// with list of object and towhere to invoke.
        /// </summary>
        /// <param name="p_objParam">
        /// List of objects</param>
        private void TrigerSelectionChanged(object p_objParam)
        {
            // The stopwatch starts before the VLOC check, so a VLOC ship returns without logging
            // any time.
            var watch = Stopwatch.StartNew();
            var inputList = (List<object>)p_objParam;

            if (GlobConstants.ShipData.IsVLOC)
            {
                return;
            }

            // A stored "Deck" selection is rewritten to "Deck/Topside" before the comparison
            // below. This assignment goes through the property setter.
            if (SelectedFrameTable == "Deck")
            {
                SelectedFrameTable = "Deck/Topside";
            }


            // The grid is loaded when its name equals the selected table, or whenever its name
            // contains "Upper", "Lower" or "Aft". For example, an "Aft Lower" grid loads even
            // while "Deck/Topside" is selected.
            if (SelectedFrameTable == inputList[1].ToString() || inputList[1].ToString().Contains("Upper")
                || inputList[1].ToString().Contains("Lower") || inputList[1].ToString().Contains("Aft"))
            {
                // The "as" cast turns a collection of any other type into null, so that input is
                // skipped instead of throwing. An empty collection is skipped too.
                var collection = inputList[0] as ObservableCollection<Object>;
                
                if (collection != null && collection.Count > 0)
                {
                    // The grid name is also the key into m_DicFrames, so an unknown name throws at
                    // this lookup.
                    GraphicsModelLoader.LoadModel(
                                GlobConstants.SelectedTableIndex,
                                collection, inputList[1].ToString(),m_DicFrames[inputList[1].ToString()]);
                }
            }
            

            watch.Stop();

            GlobConstants.OutputWindowMessage(string.Format("{0} time - {1}", "Basic Data Web Frame Table Grid to Graphics Loading", watch.Elapsed), EnumCategory.INFORMATION, EnumPriority.PRIORITY_2);

        }

        /// <summary>
        /// This function will process the Frame Location of the Bulkheads
        /// and then calculate the location of the frames.
        /// </summary>
        /// <param name="p_intIndex"></param>
        /// <param name="FrameSpacingCollection"></param>
        /// <param name="frameType"></param>
        public void ProcessFrameLocations(int p_intIndex, 
                                        ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, 
                                        FrameType frameType)
        {
            // Nothing is computed unless the first table is selected. The index must lie inside
            // the collection, or ElementAt throws.
            if (SelectedTableIndex == 0)
            {
                if (FrameSpacingCollection.ElementAt(p_intIndex).FrameCount.Value != null)
                {
                    // A new calculator is built on each call and receives only the frame type, not
                    // the row or the collection.
                    var compute = new FrameSpaceCalculation();
                    compute.Calculate(frameType);
                }
            }


        }

        /// <summary>
        /// This function will initialize the frame values
        /// </summary>
        public WebFrameSpacing SetFrameSpacing(FrameType p_frameType, WebFrameSpacing p_frameSpacing, Int32 p_maxId, WebFrameSpacing _framespacing)
        {
            // The row passed in as _framespacing is filled and the same instance is returned.
            // p_frameSpacing supplies only the spacing value.
            _framespacing.freeboard = m_webFrameTableModel;
            // For example, p_maxId 7 gives the new row Id 8 and FrameNumber 8.
            _framespacing.Id.Value = p_maxId + 1;
            _framespacing.FrameNumber.Value = p_maxId + 1;
            // The source row's spacing on SDS becomes this row's frame spacing, converted to
            // Int32.
            _framespacing.FrameSpacing.Value = Convert.ToInt32(p_frameSpacing.SpacingOnSDS.Value);
            _framespacing.FrameType.Value = p_frameType;
            _framespacing.FrameSpacing.InputType = EnumInputType.INPUT;
            _framespacing.SpacingOnSDS.InputType = EnumInputType.INPUT;
            return _framespacing;
        }

        /// <summary>
        /// This function will rearrange index of the frames
        /// </summary>
        /// <param name="FrameSpacingCollection"></param>
        private void ReArrangeRowIndex<T1>(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            // A null collection is ignored.
            if (FrameSpacingCollection != null)
            {
                for (int i = 0; i < FrameSpacingCollection.Count(); i++)
                {
                    // Numbering here is zero-based, so three rows are numbered 0, 1 and 2.
                    // SetFrameSpacing instead numbers from the maximum id plus one.
                    FrameSpacingCollection.ElementAt(i).FrameNumber.Value = i;
                }
            }
        }

        /// <summary>
        /// This function will rearrange input types of the frames
        /// </summary>
        /// <param name="FrameSpacingCollection"></param>
        private void ReArrangeInputType(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            // There is no null check here, so a null collection throws. Each index is passed to
            // WebFrameSetInputColor.
            for (int i = 0; i < FrameSpacingCollection.Count(); i++)
            {
                WebFrameSetInputColor(i, FrameSpacingCollection);
            }
        }

        /// <summary>
        /// Local function to get Localized resource
        /// </summary>
        /// <param name="_EnumFile"></param>
        private void SetLocalizeResource(string _EnumFile)
        {
            // The provider is resolved from the container again on every call, and the given
            // resource file is then loaded into it.
            this.m_ResourceProvider = GlobConstants.Container.Resolve<IResourceProvider>();
            this.m_ResourceProvider.LoadLocalizeResource(_EnumFile);
        }

        private string GetLocalizeDescription(string _Key)
        {
            // Until SetLocalizeResource has run, every key returns an empty string.
            if (this.m_ResourceProvider != null)
                return this.m_ResourceProvider.GetResourceValueString(_Key).ToString();
            else
                return String.Empty;
        }

        /// <summary>
        /// This Function is used to set the Input Type for frames
        /// </summary>
        /// <param name="FrameSpacingCollection"></param>
        public void SetInputType(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            if (FrameSpacingCollection != null)
            {
                for (int i = 0; i < FrameSpacingCollection.Count(); i++)
                {
                    // The first row's frame spacing is always marked INPUT, because it has no
                    // previous row to compare with.
                    if (i == 0)
                    {
                        FrameSpacingCollection[i].FrameSpacing.InputType = EnumInputType.INPUT;

                    }
                    else
                    {
                        // Each later row compares the previous row's SpacingOnSDS with its own
                        // FrameSpacing. When both are non-null, the row ends as INPUT whether the
                        // two values differ here or are equal in the block below.
                        if (FrameSpacingCollection[i - 1].SpacingOnSDS.Value != null)
                        {
                            if (FrameSpacingCollection[i].FrameSpacing.Value != null)
                            {
                                if (FrameSpacingCollection[i - 1].SpacingOnSDS.Value != FrameSpacingCollection[i].FrameSpacing.Value)
                                {
                                    FrameSpacingCollection[i].FrameSpacing.InputType = EnumInputType.INPUT;
                                    continue;
                                }
                            }
                        }
                        // If the previous SpacingOnSDS is null, or this row's FrameSpacing is
                        // null, neither branch assigns, so the row keeps its existing input type.
                        if (FrameSpacingCollection[i - 1].SpacingOnSDS.Value != null)
                        {
                            if (FrameSpacingCollection[i - 1].SpacingOnSDS.Value == FrameSpacingCollection[i].FrameSpacing.Value)
                            {
                                FrameSpacingCollection[i].FrameSpacing.InputType = EnumInputType.INPUT;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// TO set input type of the AFT and FORE frames to CALCULATED wherever applicable
        /// </summary>
        /// <param name="index"></param>
        public void SetAftForeInputtype(int index, ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            // The upper aft and lower aft value pairs are read through GetParameter and
            // GetParameterLw. The row values are then compared against all four.
            int? soaUpAft, frameCountUpAft;
            this.GetParameter(out soaUpAft, out frameCountUpAft);
            int? soaLowAft, frameCountLowAft;
            this.GetParameterLw(out soaLowAft, out frameCountLowAft);

            // Frame spacing becomes CALCULATED when it equals any one of the four aft values, and
            // INPUT otherwise. For example, if frameCountLowAft is 700 and the row holds 700, the
            // row is CALCULATED.
            if (FrameSpacingCollection[index].FrameSpacing.Value == soaUpAft ||
            FrameSpacingCollection[index].FrameSpacing.Value == frameCountLowAft ||
            FrameSpacingCollection[index].FrameSpacing.Value == soaLowAft ||
            FrameSpacingCollection[index].FrameSpacing.Value == frameCountUpAft)
            {
                FrameSpacingCollection[index].FrameSpacing.InputType = EnumInputType.CALCULATED;
            }
            else
            {
                FrameSpacingCollection[index].FrameSpacing.InputType = EnumInputType.INPUT;
            }

            if (FrameSpacingCollection[index].SpacingOnSDS.Value == soaUpAft ||
            FrameSpacingCollection[index].SpacingOnSDS.Value == frameCountLowAft ||
            FrameSpacingCollection[index].SpacingOnSDS.Value == soaLowAft ||
            FrameSpacingCollection[index].SpacingOnSDS.Value == frameCountUpAft)
            {
                // Spacing on SDS uses the same four-value test. The early return skips the INPUT
                // assignment that follows.
                FrameSpacingCollection[index].SpacingOnSDS.InputType = EnumInputType.CALCULATED;
                return;

            }
            FrameSpacingCollection[index].SpacingOnSDS.InputType = EnumInputType.INPUT;

        }


        /// <summary>
        /// This function will initialze the basic data.
        /// </summary>
        public void AddDefaults()
        {
            // The input colour is set before any table is added.
            SetInputColour();
            // DHOT adds the deck, fore upper, floor upper and inner bottom tables. Bulk carriers
            // add fore upper, aft fore upper and inner bottom. OBO adds those three plus floor
            // upper, upper to lower and lower.
            if (GlobConstants.ShipData.ShipType == ShipType.DHOT)
            {
                AddFrameTable(GetDeckIndex());
                AddFrameTable(GetForeUpperIndex());
                AddFrameTable(GetFloorUpperIndex());
                AddFrameTable(GetInnerBottomIndex());
            }
            else if (GlobConstants.ShipData.ShipType == ShipType.BulkCarrier)
            {
                AddFrameTable(GetForeUpperIndex());
                AddFrameTable(GetAftForeUpperIndex());
                AddFrameTable(GetInnerBottomIndex());
            }
            else if (GlobConstants.ShipData.ShipType == ShipType.OBO)
            {
                AddFrameTable(GetForeUpperIndex());
                AddFrameTable(GetAftForeUpperIndex());
                AddFrameTable(GetInnerBottomIndex());
                AddFrameTable(GetFloorUpperIndex());
                AddFrameTable(GetUpperToLowerIndex());
                AddFrameTable(GetLowerIndex());
            }
            // Ship types not named above go straight to this point and get only the aft lower
            // table and the two container tables.
            AddFrameTable(GetAftLowerIndex());
            AddContainerFrameTable(GetContainerUpperIndex());
            AddContainerFrameTable(GetContainerLowerIndex());
        }
    }
}
