/*
 * Declares the drawing surface for the ship's basic data: profile, plane and bulkhead plane views
 * built from principal particulars, a frame ruler from frame spacings, and bulkhead, cargo hold
 * and web frame drawings. Highlighting driven by grid selections takes the selected rows as an
 * ObservableCollection of object, so the item types are not checked at compile time. The interface
 * also exposes refresh, reset and layer-hiding calls, getters for loads information, and export of
 * the graphics either to a file or as a Bitmap.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Csrs.Modeler
{
    public interface IFrameSketcher
    {
        bool IsLoaded { get; set; }
        /// <summary>
        /// The three Draw…View methods order their double parameters differently: MouldedBreadth is
        /// optional and last here but third in the plane views. Positional calls must therefore be
        /// checked against each signature, because swapped doubles still compile.
        /// </summary>
        void DrawProfileView(double LPP, double MouldedDepth, double DLL, double RL, double APtoAE, double FPtoFE, bool principleParticularsDirty = false, double MouldedBreadth = 0.0);
        void DrawPlaneView(double LPP, double DLL, double MouldedBreadth, double RL, double APtoAE, bool principleParticularsDirty = false, double MouldedDepth = 0.0);
        void DrawBhdPlaneView(double LPP, double DLL, double MouldedBreadth, double RL, double APtoAE, double FPtoFE = 0.0, bool principleParticularsDirty = false, double MouldedDepth = 0.0);
        void UpdateAPtoFR0(double p_APtoFR0);
        void CreateRuler(ObservableCollectionExtention<FrameSpacing> FrameSpCollection);
        void RefreshShip();
        void FrameHighlighting(ObservableCollection<object> _lstFrameSpacing, string _selTab, bool _isCtrlPressed);
        void ClearFrameTableSelection();
        void ClearFrameRuler();
        /// <summary>
        /// All three frame numbers are nullable out values, so an implementation can return null
        /// for any of them.
        /// </summary>
        void GetFrameNumbers(out double? _FrameNumberAP, out double? _FrameNumberFP, out double? _FrameNumberAE);
        void DisplayFrameNumbers();
        void UpdatetabSelected(string p_tabSelected);
        void UpdateWebFrametabSelected(string p_webframetabSelected);
        void UpdateWebFrameScreenSelected(string p_webframeScreenSelected);
        /// <summary>
        /// bhIndex defaults to -1, which lies outside any collection index, and _highlight defaults
        /// to the string "Highlight"; the same defaults recur in the two methods that follow.
        /// </summary>
        void DrawBulkHeadBCProfileView(ObservableCollectionExtention<Bulkhead> oColBH, ObservableCollectionExtention<CargoHold> oColCH, double mouldedDepth, double mouldedBreadth, ShipType shipType, int bhIndex = -1, string _highlight = "Highlight");
        void DrawBulkHeadBCPlaneView(ObservableCollectionExtention<Bulkhead> oColBH, ObservableCollectionExtention<CargoHold> oColCH, double mouldedDepth, double mouldedBreadth, ShipType shipType, int bhIndex = -1, string _highlight = "Highlight");
        void DrawBulkHeadCT(ObservableCollectionExtention<Bulkhead> oColBHCT, ObservableCollectionExtention<CargoHold> oColCHCT, ObservableCollectionExtention<Bulkhead> oColBHST, ObservableCollectionExtention<CargoHold> oColCHST, double mouldedDepth, double mouldedBreadth, ShipType _shipType, string _collection, int bhIndex = -1, string _highlight = "Highlight");
        /// <summary>
        /// The four cargo highlighting variants share one signature: both frame numbers are
        /// nullable, and the hold list may be left out as null.
        /// </summary>
        void BHDCargoHighlighting(int? _framenostart, int? _framenoend, int _cargoID, ObservableCollection<object> _lstCargoHold = null);
        void BHDCargoHighlightingCenter(int? _framenostart, int? _framenoend, int _cargoID, ObservableCollection<object> _lstCargoHold = null);
        void BHDCargoHighlightingSide(int? _framenostart, int? _framenoend, int _cargoID, ObservableCollection<object> _lstCargoHold = null);
        void BHDCargoHighlightingPlane(int? _framenostart, int? _framenoend, int _cargoID, ObservableCollection<object> _lstCargoHold = null);
        void BHDlineHighlighting(ObservableCollection<object> _lstBulkhead);
        void RefreshBHDProfile();
        void RefreshBHDPlane();
        void RefreshBHDDHOT();
        void ClearBhdHighlition();
        void ClearCargoSpaceHighlition();
        void BHDHighlighting(ObservableCollection<object> _lstBulkhead, ObservableCollection<object> _lstBulkheadDHOT = null);
        void GetBulkHeadInfo(ObservableCollectionExtention<BulkheadInformation> _oColBHDInfo);
        void GetBulkHeadDHOTInfo(ObservableCollectionExtention<BHDInformationDHOT> _oColBHDInfo);
        void DrawStool(int _index, string _propertyName);
        void DrawWebFrames(ObservableCollectionExtention<WebFrameSpacing> _frameFloorSpacingCollection, FrameType p_frameType);
        void SubscribeWebFrameEvents();
        void HighlightWebFrame(ObservableCollection<object> _webFrameSpacing, string _setTab, FrameType _FrameType);
        void ResetWebFrameSelection();
        void ReSet();
        void ReFresh();
        void HideLayers();
        void HideHighLightLineLayer();
        void GetLoadsCargoTankInformation(ObservableCollectionExtention<TankInformation> tankInfo, ObservableCollectionExtention<CargoTank> cargoTank);
        void GetLoadsCargoHoldInformation(ObservableCollectionExtention<CHRuleDefine> ruleDefineInfo, ObservableCollectionExtention<AdditionalHold> additionalHoldInfo);
        void GetLoadsSteelCoilHoldInformation(ObservableCollectionExtention<Hold> holdInfo);
        void ClearBHDSelection();

        /// <summary>
        /// Writes the graphics to a file, while GetBitmapImage returns them in memory instead.
        /// </summary>
        void SaveGraphicsImage(string fileName);
        Bitmap GetBitmapImage();
    }
}
