/*
 * Holds one panel row of a quick buckling assessment as a serializable BaseItem. The row covers
 * panel identity, geometry, material and plate values, the attributes of two stiffeners numbered 1
 * and 2, stored result figures such as PlateUF, EtaOverAll, MaxUF and WorstLcID, and a remarks
 * text. Most values sit in DataAttribute or NDataAttribute wrappers that the constructor registers
 * with the base class, and many inputs come as a pair of a current value and a _Default value.
 * Every property hands out the stored object, and every setter swaps that object and then calls
 * FireModelChangeNotification with a fixed name. No property is computed from another here: the
 * class only stores values, stamps LastUpdateTS, names the root PanelBucklingModel as its
 * dependent model, makes validation keys unique per instance through UniqueID, and through
 * ValidateField either builds a new error or clears one from ValidationManager's error list.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Because of [Serializable], the runtime serializers that honour this attribute walk every
    /// instance field, so every field type here, the wrappers and StiffenerProfileType included,
    /// has to be serializable itself for an instance to round-trip.
    /// </summary>
    [Serializable]
    public class QuickBucklingModel : BaseItem
    {
        /// <summary>
        /// Each DataAttribute field is created in the constructor through RegisterNewProperty, but
        /// its property setter can replace it wholesale later, so the field holds whichever
        /// instance was assigned last, which is not necessarily the one that was registered.
        /// </summary>
        private DataAttribute<int> m_PanelID;
        private DataAttribute<String> m_PanelType;
        /// <summary>
        /// PanelElements is kept as a bare String instead of a wrapper. The constructor does not
        /// register it, so it gets no key, label or ValidateData callback and starts as null.
        /// </summary>
        private String m_PanelElements;
        private DataAttribute<String> m_MaterialType;
        /// <summary>
        /// Inputs come in pairs such as MaterialType and MaterialType_Default. The constructor
        /// registers each half separately, and nothing in this class copies one half into the
        /// other, so keeping the two in step is left to the code that sets them.
        /// </summary>
        private DataAttribute<String> m_MaterialType_Default;
        private DataAttribute<double> m_Length;
        private DataAttribute<double> m_Length_Default;
        private DataAttribute<double> m_Breadth;
        private DataAttribute<double> m_Breadth_Default;
        private DataAttribute<String> m_AssessmentMethod;
        private DataAttribute<String> m_AssessmentMethod_Default;
        private DataAttribute<String> m_PanelNormal;
        private DataAttribute<String> m_PanelDirection;
        private DataAttribute<String> m_PanelDirection_Default;
        private DataAttribute<double> m_PSF;
        /// <summary>
        /// UF_S and UF_SD are two separate registered doubles; nothing here derives one from the
        /// other.
        /// </summary>
        private DataAttribute<double> m_fUF_S;
        private DataAttribute<double> m_fUF_SD;
        private DataAttribute<double> m_fPltThick;
        private DataAttribute<double> m_fPltThick_Default;
        private DataAttribute<double> m_fPltCor;
        private DataAttribute<double> m_fFLong;
        private DataAttribute<double> m_fLtor;
        private DataAttribute<String> m_stf1Mat;
        private DataAttribute<String> m_stf1Mat_Default;
        private DataAttribute<String> m_stf2Mat;
        private DataAttribute<String> m_stf2Mat_Default;
        private DataAttribute<String> m_iStf1EndBn;
        private DataAttribute<String> m_iStf1EndBn_Default;
        private DataAttribute<String> m_iStf2EndBn;
        private DataAttribute<String> m_iStf2EndBn_Default;

        /// <summary>
        /// The sniped-end values follow the same current and _Default pairing as the end boundary
        /// values above, with one pair for each stiffener.
        /// </summary>
        private DataAttribute<String> m_iStf1EndSniped;
        private DataAttribute<String> m_iStf1EndSniped_Default;
        private DataAttribute<String> m_iStf2EndSniped;
        private DataAttribute<String> m_iStf2EndSniped_Default;

        /// <summary>
        /// These two StiffenerProfileType fields sit outside the registration scheme. They start at
        /// the type's default value and change only through the Stf1Profile and Stf2Profile
        /// setters.
        /// </summary>
        private StiffenerProfileType m_stf1Prof;
        private StiffenerProfileType m_stf2Prof;

        /// <summary>
        /// The element, corrosion and profile description values for each stiffener are registered
        /// under string literal keys rather than nameof; see the constructor.
        /// </summary>
        private DataAttribute<String> m_stf1Elems;
        private DataAttribute<String> m_stf2Elems;
        private DataAttribute<double> m_stf1CorrAdd;
        private DataAttribute<double> m_stf2CorrAdd;

        private DataAttribute<String> m_stf1ProfDesc;
        private DataAttribute<String> m_stf2ProfDesc;
        private DataAttribute<String> m_f_EndTop;
        private DataAttribute<String> m_f_EndBtm;
        private DataAttribute<String> m_iWebOrFlange;
        private DataAttribute<String> m_fRadius;
        private DataAttribute<double> m_ftran;

        /// <summary>
        /// ModelId and Rowno are the only registrations that pass no ValidateData callback and pass
        /// true as the fourth argument.
        /// </summary>
        private DataAttribute<int> m_ModelId;
        private DataAttribute<int> m_Rowno;
        private DataAttribute<double> m_stf1Span;
        private DataAttribute<double> m_stf1Span_Default;
        private DataAttribute<double> m_stf2Span;
        private DataAttribute<double> m_stf2Span_Default;
        /// <summary>
        /// _lastUpdateTS backs the LastUpdateTS override. As a plain DateTime field it holds
        /// DateTime.MinValue until the property is first assigned.
        /// </summary>
        private DateTime _lastUpdateTS;

        private DataAttribute<String> m_stf1stiffside;
        private DataAttribute<String> m_stf2stiffside;

        private DataAttribute<String> m_EndBoundary;
        private DataAttribute<String> m_EndSniped;
        private DataAttribute<String> m_StiffenerProfile;


        /// <summary>
        /// The result figures are stored as ordinary double attributes. Nothing in this class
        /// derives MaxUF or EtaOverAll from the plate and stiffener figures, so each one holds
        /// whatever was last written to it.
        /// </summary>
        private DataAttribute<double> m_plateUF;
        private DataAttribute<double> m_etaOverAll;
        private DataAttribute<double> m_stf1PUF;
        private DataAttribute<double> m_stf1SUF;
        private DataAttribute<double> m_stf2PUF;
        private DataAttribute<double> m_stf2SUF;

        private DataAttribute<double> m_maxUF;

        /// <summary>
        /// The worst load-case ids, one for the panel and one for each stiffener, are
        /// DataAttribute&lt;int&gt; and are registered through RegisterNewProperty rather than the
        /// null variant.
        /// </summary>
        private DataAttribute<int> m_worstlcID;
        private DataAttribute<int> m_Stf1worstlcID;
        private DataAttribute<int> m_Stf2worstlcID;

        /// <summary>
        /// The hw and tw values and their _Default partners use DataAttribute&lt;double&gt; and
        /// RegisterNewProperty. The bf, tf and b1 values further down use
        /// NDataAttribute&lt;double&gt; and RegisterNewNullProperty.
        /// </summary>
        private DataAttribute<double> m_hw1;
        private DataAttribute<double> m_hw1_Default;
        private DataAttribute<double> m_hw2;
        private DataAttribute<double> m_hw2_Default;
        private DataAttribute<double> m_tw1;
        private DataAttribute<double> m_tw1_Default;
        private DataAttribute<double> m_tw2;
        private DataAttribute<double> m_tw2_Default;
        /// <summary>
        /// The NDataAttribute fields are exactly the ones the constructor registers through
        /// RegisterNewNullProperty, so code that swaps them in through a setter has to supply an
        /// NDataAttribute, not a DataAttribute.
        /// </summary>
        private NDataAttribute<double> m_bf1;
        private NDataAttribute<double> m_bf1_Default;
        private NDataAttribute<double> m_bf2;
        private NDataAttribute<double> m_bf2_Default;
        private NDataAttribute<double> m_tf1;
        private NDataAttribute<double> m_tf1_Default;
        private NDataAttribute<double> m_tf2;
        private NDataAttribute<double> m_tf2_Default;

        /// <summary>
        /// ProfType1 and ProfType2 are text values with _Default partners. They are separate from
        /// the StiffenerProfileType fields, and nothing in this class keeps the two forms in
        /// agreement.
        /// </summary>
        private DataAttribute<String> m_ProfType1;
        private DataAttribute<String> m_ProfType1_Default;
        private DataAttribute<String> m_ProfType2;
        private DataAttribute<String> m_ProfType2_Default;

        /// <summary>
        /// Remarks is registered like every other input, with ValidateData as its callback and
        /// AssessmentCalc as its input type.
        /// </summary>
        private DataAttribute<String> m_Remarks;

        /// <summary>
        /// The b1 values of both stiffeners and their _Default partners are registered through
        /// RegisterNewNullProperty, like the bf and tf values.
        /// </summary>
        private NDataAttribute<double> m_Stf1b1;
        private NDataAttribute<double> m_Stf1b1_Default;
        private NDataAttribute<double> m_Stf2b1;
        private NDataAttribute<double> m_Stf2b1_Default;

        /// <summary>
        /// The per-stiffener EtaOverAll values sit next to the panel-level m_etaOverAll. The three
        /// are independent stores.
        /// </summary>
        private DataAttribute<double> m_Stf1etaOverAll;
        private DataAttribute<double> m_Stf2etaOverAll;

        /// <summary>
        /// IsPanelModified is declared as DataAttribute&lt;bool&gt; but registered through
        /// RegisterNewNullProperty&lt;bool&gt;. The constructor gives it an explicit false after
        /// registration.
        /// </summary>
        private DataAttribute<bool> m_IsPanelModified;

        /// <summary>
        /// The constructor performs every registration in one pass. Each call passes a property
        /// key, a validation callback, a label, a flag, a null fifth argument and
        /// EnumInputType.AssessmentCalc, and the returned wrapper is stored in the matching field.
        /// After construction every wrapper field holds an object, while PanelElements, the two
        /// profile fields and the timestamp stay at their type defaults.
        /// </summary>
        public QuickBucklingModel()
        {

            // ModelId and RowNumber pass null in place of ValidateData and true as the fourth
            // argument. They are the only two registrations that differ in this way.
            m_ModelId = RegisterNewProperty<int>(nameof(ModelId), null, "Model Id", true, null, EnumInputType.AssessmentCalc);
            // The key here is the literal "RowNumber". It equals the property name but is not tied
            // to it through nameof, so renaming the property leaves the key unchanged.
            m_Rowno = RegisterNewProperty<int>("RowNumber", null, "Row Number", true, null, EnumInputType.AssessmentCalc);

            // Every registration from here on passes the same ValidateData method, so one callback
            // is shared by all of the remaining keys.
            m_PanelID = RegisterNewProperty<int>(nameof(PanelID), ValidateData, "Panel ID", false, null, EnumInputType.AssessmentCalc);
            m_PanelType = RegisterNewProperty<String>(nameof(PanelType), ValidateData, "Panel Type", false, null, EnumInputType.AssessmentCalc);
            m_AssessmentMethod = RegisterNewProperty<String>(nameof(AssessmentMethod), ValidateData, "Assessment Method", false, null, EnumInputType.AssessmentCalc);
            // Each _Default value is registered as a property of its own, with a key and a label
            // that end in _Default, so it has an identity separate from its current value.
            m_AssessmentMethod_Default = RegisterNewProperty<String>(nameof(AssessmentMethod_Default), ValidateData, "Assessment Method_Default", false, null, EnumInputType.AssessmentCalc);

            m_MaterialType = RegisterNewProperty<String>(nameof(MaterialType), ValidateData, "Material Type", false, null, EnumInputType.AssessmentCalc);
            m_MaterialType_Default = RegisterNewProperty<String>(nameof(MaterialType_Default), ValidateData, "Material Type_Default", false, null, EnumInputType.AssessmentCalc);

            // Length, Breadth and most other inputs take their key from nameof, so renaming the
            // property also changes the registered key.
            m_Length = RegisterNewProperty<double>(nameof(Length), ValidateData, "Length", false, null, EnumInputType.AssessmentCalc);
            m_Length_Default = RegisterNewProperty<double>(nameof(Length_Default), ValidateData, "Length_Default", false, null, EnumInputType.AssessmentCalc);

            m_Breadth = RegisterNewProperty<double>(nameof(Breadth), ValidateData, "Breadth", false, null, EnumInputType.AssessmentCalc);
            m_Breadth_Default = RegisterNewProperty<double>(nameof(Breadth_Default), ValidateData, "Breadth_Default", false, null, EnumInputType.AssessmentCalc);

            m_PanelNormal = RegisterNewProperty<String>(nameof(PanelNormal), ValidateData, "Panel Normal", false, null, EnumInputType.AssessmentCalc);

            // The label text need not match the key: PanelDirection is labelled "Panel Dir", and
            // PltThick below is labelled "Plate thickness".
            m_PanelDirection = RegisterNewProperty<String>(nameof(PanelDirection), ValidateData, "Panel Dir", false, null, EnumInputType.AssessmentCalc);
            m_PanelDirection_Default = RegisterNewProperty<String>(nameof(PanelDirection_Default), ValidateData, "Panel Dir _ Default", false, null, EnumInputType.AssessmentCalc);

            m_PSF = RegisterNewProperty<double>(nameof(PSF), ValidateData, "PSF", false, null, EnumInputType.AssessmentCalc);

            m_fUF_S = RegisterNewProperty<double>(nameof(UF_S), ValidateData, "UF_S", false, null, EnumInputType.AssessmentCalc);
            m_fUF_SD = RegisterNewProperty<double>(nameof(UF_SD), ValidateData, "UF_SD", false, null, EnumInputType.AssessmentCalc);

            m_fPltThick = RegisterNewProperty<double>(nameof(PltThick), ValidateData, "Plate thickness", false, null, EnumInputType.AssessmentCalc);
            m_fPltThick_Default = RegisterNewProperty<double>(nameof(PltThick_Default), ValidateData, "Plate thickness Default", false, null, EnumInputType.AssessmentCalc);

            // PltCor is registered separately from the plate thickness pair, and nothing here
            // combines the two.
            m_fPltCor = RegisterNewProperty<double>(nameof(PltCor), ValidateData, "Plate Corr", false, null, EnumInputType.AssessmentCalc);

            m_fFLong = RegisterNewProperty<double>(nameof(FLong), ValidateData, "Flong", false, null, EnumInputType.AssessmentCalc);

            m_fLtor = RegisterNewProperty<double>(nameof(Ltor), ValidateData, "Ltor", false, null, EnumInputType.AssessmentCalc);

            // Each stiffener has its own material pair, registered independently of the panel
            // MaterialType pair above.
            m_stf1Mat = RegisterNewProperty<String>(nameof(Stf1MatType), ValidateData, "Stf1 Mat Type", false, null, EnumInputType.AssessmentCalc);
            m_stf1Mat_Default = RegisterNewProperty<String>(nameof(Stf1MatType_Default), ValidateData, "Stf1 Mat Type _ Default", false, null, EnumInputType.AssessmentCalc);

            m_stf2Mat = RegisterNewProperty<String>(nameof(Stf2MatType), ValidateData, "Stf2 Mat Type", false, null, EnumInputType.AssessmentCalc);
            m_stf2Mat_Default = RegisterNewProperty<String>(nameof(Stf2MatType_Default), ValidateData, "Stf2 Mat Type _ Default", false, null, EnumInputType.AssessmentCalc);

            m_iStf1EndBn = RegisterNewProperty<String>(nameof(Stf1EndBnd), ValidateData, "Stf1 End Boundary", false, null, EnumInputType.AssessmentCalc);
            m_iStf1EndBn_Default = RegisterNewProperty<String>(nameof(Stf1EndBnd_Default), ValidateData, "Stf1 End Boundary_Default", false, null, EnumInputType.AssessmentCalc);

            m_iStf2EndBn = RegisterNewProperty<String>(nameof(Stf2EndBnd), ValidateData, "Stf2 End Boundary", false, null, EnumInputType.AssessmentCalc);
            m_iStf2EndBn_Default = RegisterNewProperty<String>(nameof(Stf2EndBnd_Default), ValidateData, "Stf2 End Boundary_Default", false, null, EnumInputType.AssessmentCalc);

            m_iStf1EndSniped = RegisterNewProperty<String>(nameof(Stf1EndSniped), ValidateData, "Stf1 End Sniped", false, null, EnumInputType.AssessmentCalc);
            m_iStf1EndSniped_Default = RegisterNewProperty<String>(nameof(Stf1EndSniped_Default), ValidateData, "Stf1 End Sniped_Default", false, null, EnumInputType.AssessmentCalc);

            m_iStf2EndSniped = RegisterNewProperty<String>(nameof(Stf2EndSniped), ValidateData, "Stf2 End Sniped", false, null, EnumInputType.AssessmentCalc);
            m_iStf2EndSniped_Default = RegisterNewProperty<String>(nameof(Stf2EndSniped_Default), ValidateData, "Stf2 End Sniped _Default", false, null, EnumInputType.AssessmentCalc);

            // The stiffener corrosion, profile description, element and stiffener side values use
            // string literals as keys, and these literals differ from the property names. For
            // example, the key "Stf1CorrAdd" belongs to the Stf1CorrAddition property, so any
            // lookup by key must use the literal.
            m_stf1CorrAdd = RegisterNewProperty<double>("Stf1CorrAdd", ValidateData, "Stf1 Corr Addition", false, null, EnumInputType.AssessmentCalc);

            m_stf2CorrAdd = RegisterNewProperty<double>("Stf2CorrAdd", ValidateData, "Stf2 Corr Addition", false, null, EnumInputType.AssessmentCalc);

            // The key "stf1 ProfDesc" contains a space and starts in lower case, and must be
            // matched exactly wherever that key is used.
            m_stf1ProfDesc = RegisterNewProperty<String>("stf1 ProfDesc", ValidateData, "Stf1 Profile Desc", false, null, EnumInputType.AssessmentCalc);

            m_stf2ProfDesc = RegisterNewProperty<String>("stf2 ProfDesc", ValidateData, "Stf2 Profile Desc", false, null, EnumInputType.AssessmentCalc);

            // The element keys are "Stf1Elements" and "Stf2Elements", while the properties are
            // named Stf1Elems and Stf2Elems.
            m_stf1Elems = RegisterNewProperty<String>("Stf1Elements", ValidateData, "Stf1 Elements", false, null, EnumInputType.AssessmentCalc);

            m_stf2Elems = RegisterNewProperty<String>("Stf2Elements", ValidateData, "Stf2 Elements", false, null, EnumInputType.AssessmentCalc);

            m_f_EndTop = RegisterNewProperty<String>(nameof(F_EndTop), ValidateData, "fendTop", false, null, EnumInputType.AssessmentCalc);

            m_f_EndBtm = RegisterNewProperty<String>(nameof(F_EndBtm), ValidateData, "fendBottom", false, null, EnumInputType.AssessmentCalc);

            m_iWebOrFlange = RegisterNewProperty<String>(nameof(WebOrFlange), ValidateData, "WebFlange", false, null, EnumInputType.AssessmentCalc);

            // Radius is registered as a String value, so it holds text, not a number.
            m_fRadius = RegisterNewProperty<String>(nameof(Radius), ValidateData, "Radius", false, null, EnumInputType.AssessmentCalc);

            m_ftran = RegisterNewProperty<double>(nameof(Ftran), ValidateData, "Ftran", false, null, EnumInputType.AssessmentCalc);

            // The stiffener side keys are "stf1stiffside" and "stf2stiffside", in lower case,
            // while the properties are Stf1StiffenerSide and Stf2StiffenerSide.
            m_stf1stiffside = RegisterNewProperty<String>("stf1stiffside", ValidateData, "Stf1 stiff side", false, null, EnumInputType.AssessmentCalc);
            m_stf2stiffside = RegisterNewProperty<String>("stf2stiffside", ValidateData, "Stf2 stiff side", false, null, EnumInputType.AssessmentCalc);

            // EndBoundary, EndSniped and StiffenerProfile are panel-level values registered apart
            // from the per-stiffener Stf1 and Stf2 values, and nothing here links them.
            m_EndBoundary = RegisterNewProperty<String>(nameof(EndBoundary), ValidateData, "End Boundary", false, null, EnumInputType.AssessmentCalc);
            m_EndSniped = RegisterNewProperty<String>(nameof(EndSniped), ValidateData, "End Sniped", false, null, EnumInputType.AssessmentCalc);
            m_StiffenerProfile = RegisterNewProperty<String>(nameof(StiffenerProfile), ValidateData, "Stiffener Profile", false, null, EnumInputType.AssessmentCalc);

            m_stf1Span = RegisterNewProperty<double>(nameof(Stf1Span), ValidateData, "Stf1Span", false, null, EnumInputType.AssessmentCalc);
            m_stf1Span_Default = RegisterNewProperty<double>(nameof(Stf1Span_Default), ValidateData, "Stf1Span_Default", false, null, EnumInputType.AssessmentCalc);

            m_stf2Span = RegisterNewProperty<double>(nameof(Stf2Span), ValidateData, "Stf2Span", false, null, EnumInputType.AssessmentCalc);
            m_stf2Span_Default = RegisterNewProperty<double>(nameof(Stf2Span_Default), ValidateData, "Stf2Span_Default", false, null, EnumInputType.AssessmentCalc);

            // The result figures are registered with ValidateData and AssessmentCalc exactly like
            // the inputs, so registration does not tell inputs and results apart.
            m_plateUF = RegisterNewProperty<double>(nameof(PlateUF), ValidateData, "PlateUF", false, null, EnumInputType.AssessmentCalc);
            m_Stf1etaOverAll = RegisterNewProperty<double>(nameof(Stf1EtaOverAll), ValidateData, "Stf1EtaOverAll", false, null, EnumInputType.AssessmentCalc);
            m_Stf2etaOverAll = RegisterNewProperty<double>(nameof(Stf2EtaOverAll), ValidateData, "Stf2EtaOverAll", false, null, EnumInputType.AssessmentCalc);

            m_etaOverAll = RegisterNewProperty<double>(nameof(EtaOverAll), ValidateData, "EtaOverAll", false, null, EnumInputType.AssessmentCalc);

            m_stf1PUF = RegisterNewProperty<double>(nameof(Stf1PUF), ValidateData, "Stf1PUF", false, null, EnumInputType.AssessmentCalc);
            m_stf1SUF = RegisterNewProperty<double>(nameof(Stf1SUF), ValidateData, "Stf1SUF", false, null, EnumInputType.AssessmentCalc);
            m_stf2PUF = RegisterNewProperty<double>(nameof(Stf2PUF), ValidateData, "Stf2PUF", false, null, EnumInputType.AssessmentCalc);
            m_stf2SUF = RegisterNewProperty<double>(nameof(Stf2SUF), ValidateData, "Stf2SUF", false, null, EnumInputType.AssessmentCalc);

            m_maxUF = RegisterNewProperty<double>(nameof(MaxUF), ValidateData, "MaxUF", false, null, EnumInputType.AssessmentCalc);
            m_worstlcID = RegisterNewProperty<int>(nameof(WorstLcID), ValidateData, "WorstLcID", false, null, EnumInputType.AssessmentCalc);
            // The per-stiffener worst load-case keys are the literals "Stf1worstlcID" and
            // "Stf2worstlcID". Their setters raise notifications with the same spelling.
            m_Stf1worstlcID = RegisterNewProperty<int>("Stf1worstlcID", ValidateData, "Stf1worstlcID", false, null, EnumInputType.AssessmentCalc);
            m_Stf2worstlcID = RegisterNewProperty<int>("Stf2worstlcID", ValidateData, "Stf2worstlcID", false, null, EnumInputType.AssessmentCalc);

            // The hw and tw values for stiffeners 1 and 2 are registered in current and _Default
            // pairs through RegisterNewProperty.
            m_hw1 = RegisterNewProperty<double>(nameof(hw1), ValidateData, "hw1", false, null, EnumInputType.AssessmentCalc);
            m_hw1_Default = RegisterNewProperty<double>(nameof(hw1_Default), ValidateData, "hw1_Default", false, null, EnumInputType.AssessmentCalc);

            m_hw2 = RegisterNewProperty<double>(nameof(hw2), ValidateData, "hw2", false, null, EnumInputType.AssessmentCalc);
            m_hw2_Default = RegisterNewProperty<double>(nameof(hw2_Default), ValidateData, "hw2_Default", false, null, EnumInputType.AssessmentCalc);

            m_tw1 = RegisterNewProperty<double>(nameof(tw1), ValidateData, "tw1", false, null, EnumInputType.AssessmentCalc);
            m_tw1_Default = RegisterNewProperty<double>(nameof(tw1_Default), ValidateData, "tw1_Default", false, null, EnumInputType.AssessmentCalc);

            m_tw2 = RegisterNewProperty<double>(nameof(tw2), ValidateData, "tw2", false, null, EnumInputType.AssessmentCalc);
            m_tw2_Default = RegisterNewProperty<double>(nameof(tw2_Default), ValidateData, "tw2_Default", false, null, EnumInputType.AssessmentCalc);

            // From here the bf, tf and b1 values and IsPanelModified use RegisterNewNullProperty
            // instead of RegisterNewProperty, with the same order of arguments.
            m_bf1 = RegisterNewNullProperty<double>(nameof(bf1), ValidateData, "bf1", false, null, EnumInputType.AssessmentCalc);
            // The key and label of this value both carry the spelling of nameof(bf1_Defaut)
            // exactly as written.
            m_bf1_Default = RegisterNewNullProperty<double>(nameof(bf1_Defaut), ValidateData, "bf1_Defaut", false, null, EnumInputType.AssessmentCalc);

            m_bf2 = RegisterNewNullProperty<double>(nameof(bf2), ValidateData, "bf2", false, null, EnumInputType.AssessmentCalc);
            m_bf2_Default = RegisterNewNullProperty<double>(nameof(bf2_Default), ValidateData, "bf2_Default", false, null, EnumInputType.AssessmentCalc);

            m_tf1 = RegisterNewNullProperty<double>(nameof(tf1), ValidateData, "tf1", false, null, EnumInputType.AssessmentCalc);
            m_tf1_Default = RegisterNewNullProperty<double>(nameof(tf1_Default), ValidateData, "tf1_Default", false, null, EnumInputType.AssessmentCalc);

            m_tf2 = RegisterNewNullProperty<double>(nameof(tf2), ValidateData, "tf2", false, null, EnumInputType.AssessmentCalc);
            m_tf2_Default = RegisterNewNullProperty<double>(nameof(tf2_Default), ValidateData, "tf2_Default", false, null, EnumInputType.AssessmentCalc);

            // The ProfType pairs return to RegisterNewProperty and store text.
            m_ProfType1 = RegisterNewProperty<String>(nameof(ProfType1), ValidateData, "ProfType1", false, null, EnumInputType.AssessmentCalc);
            m_ProfType1_Default = RegisterNewProperty<String>(nameof(ProfType1_Default), ValidateData, "ProfType1_Default", false, null, EnumInputType.AssessmentCalc);

            m_ProfType2 = RegisterNewProperty<String>(nameof(ProfType2), ValidateData, "ProfType2", false, null, EnumInputType.AssessmentCalc);
            m_ProfType2_Default = RegisterNewProperty<String>(nameof(ProfType2_Default), ValidateData, "ProfType2_Default", false, null, EnumInputType.AssessmentCalc);

            m_Remarks = RegisterNewProperty<String>(nameof(Remarks), ValidateData, "Remarks", false, null, EnumInputType.AssessmentCalc);

            m_Stf1b1 = RegisterNewNullProperty<double>(nameof(Stf1b1), ValidateData, "Stf1b1", false, null, EnumInputType.AssessmentCalc);
            m_Stf1b1_Default = RegisterNewNullProperty<double>(nameof(Stf1b1_Default), ValidateData, "Stf1b1_Default", false, null, EnumInputType.AssessmentCalc);

            m_Stf2b1 = RegisterNewNullProperty<double>(nameof(Stf2b1), ValidateData, "Stf2b1", false, null, EnumInputType.AssessmentCalc);
            m_Stf2b1_Default = RegisterNewNullProperty<double>(nameof(Stf2b1_Default), ValidateData, "Stf2b1_Default", false, null, EnumInputType.AssessmentCalc);

            // IsPanelModified passes nameof(IsPanelModified) as both key and label, rather than a
            // separate label literal.
            m_IsPanelModified = RegisterNewNullProperty<bool>(nameof(IsPanelModified), ValidateData, nameof(IsPanelModified), false, null, EnumInputType.AssessmentCalc);
            // Setting Value right after registration gives a new panel a definite false flag
            // instead of whatever RegisterNewNullProperty starts it with.
            m_IsPanelModified.Value = false;
        }

        /// <summary>
        /// Each property returns the stored wrapper itself, so a change made through the returned
        /// object's members does not pass through this setter. The setter swaps the whole object
        /// and then calls FireModelChangeNotification with a fixed name. It does not compare the
        /// old and new objects, so assigning the same instance again still raises the notification.
        /// </summary>
        public DataAttribute<int> ModelId
        {
            get
            {
                return m_ModelId;
            }
            set
            {
                m_ModelId = value;
                FireModelChangeNotification(this, "ModelId");
            }
        }

        /// <summary>
        /// RowNumber reads and writes m_Rowno, whose registration key is also "RowNumber".
        /// </summary>
        public DataAttribute<int> RowNumber
        {
            get
            {
                return m_Rowno;
            }
            set
            {
                m_Rowno = value;
                FireModelChangeNotification(this, "RowNumber");
            }
        }

        /// <summary>
        /// Stf1Span and Stf1Span_Default are separate wrappers, so setting one neither changes nor
        /// notifies about the other.
        /// </summary>
        public DataAttribute<double> Stf1Span
        {
            get
            {
                return m_stf1Span;
            }
            set
            {
                m_stf1Span = value;
                FireModelChangeNotification(this, "Stf1Span");
            }
        }

        public DataAttribute<double> Stf1Span_Default
        {
            get
            {
                return m_stf1Span_Default;
            }
            set
            {
                m_stf1Span_Default = value;
                FireModelChangeNotification(this, "Stf1Span_Default");
            }
        }

        public DataAttribute<double> Stf2Span
        {
            get
            {
                return m_stf2Span;
            }
            set
            {
                m_stf2Span = value;
                FireModelChangeNotification(this, "Stf2Span");
            }
        }

        public DataAttribute<double> Stf2Span_Default
        {
            get
            {
                return m_stf2Span_Default;
            }
            set
            {
                m_stf2Span_Default = value;
                FireModelChangeNotification(this, "Stf2Span_Default");
            }
        }

        public DataAttribute<String> AssessmentMethod
        {
            get
            {
                return m_AssessmentMethod;
            }
            set
            {
                m_AssessmentMethod = value;
                FireModelChangeNotification(this, "AssessmentMethod");
            }
        }

        public DataAttribute<String> AssessmentMethod_Default
        {
            get
            {
                return m_AssessmentMethod_Default;
            }
            set
            {
                m_AssessmentMethod_Default = value;
                FireModelChangeNotification(this, "AssessmentMethod_Default");
            }
        }

        /// <summary>
        /// PanelID is registered with ValidateData, unlike the other two int identifiers, ModelId
        /// and RowNumber.
        /// </summary>
        public DataAttribute<int> PanelID
        {
            get
            {
                return m_PanelID;
            }
            set
            {
                m_PanelID = value;
                FireModelChangeNotification(this, "PanelID");
            }
        }

        public DataAttribute<String> PanelType
        {
            get
            {
                return m_PanelType;
            }
            set
            {
                m_PanelType = value;
                FireModelChangeNotification(this, "PanelType");
            }
        }

        /// <summary>
        /// PanelElements is the only property here that stores plain text instead of a wrapper. The
        /// getter returns the text itself, and the setter stores the new text and raises
        /// "PanelElements".
        /// </summary>
        public String PanelElements
        {
            get
            {
                return m_PanelElements;
            }
            set
            {
                m_PanelElements = value;
                FireModelChangeNotification(this, "PanelElements");
            }
        }

        /// <summary>
        /// The panel MaterialType is independent of Stf1MatType and Stf2MatType, and setting it
        /// does not propagate to the stiffeners.
        /// </summary>
        public DataAttribute<String> MaterialType
        {
            get
            {
                return m_MaterialType;
            }
            set
            {
                m_MaterialType = value;
                FireModelChangeNotification(this, "MaterialType");
            }
        }

        public DataAttribute<String> MaterialType_Default
        {
            get
            {
                return m_MaterialType_Default;
            }
            set
            {
                m_MaterialType_Default = value;
                FireModelChangeNotification(this, "m_MaterialType_Default");
            }
        }

        public DataAttribute<double> Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                m_Length = value;
                FireModelChangeNotification(this, "Length");
            }
        }

        public DataAttribute<double> Length_Default
        {
            get
            {
                return m_Length_Default;
            }
            set
            {
                m_Length_Default = value;
                FireModelChangeNotification(this, "Length_Default");
            }
        }

        public DataAttribute<double> Breadth
        {
            get
            {
                return m_Breadth;
            }
            set
            {
                m_Breadth = value;
                FireModelChangeNotification(this, "Breadth");
            }
        }

        public DataAttribute<double> Breadth_Default
        {
            get
            {
                return m_Breadth_Default;
            }
            set
            {
                m_Breadth_Default = value;
                FireModelChangeNotification(this, "Breadth_Default");
            }
        }

        public DataAttribute<String> PanelNormal
        {
            get
            {
                return m_PanelNormal;
            }
            set
            {
                m_PanelNormal = value;
                FireModelChangeNotification(this, "PanelNormal");
            }
        }

        public DataAttribute<String> PanelDirection
        {
            get
            {
                return m_PanelDirection;
            }
            set
            {
                m_PanelDirection = value;
                FireModelChangeNotification(this, "PanelDirection");
            }
        }

        public DataAttribute<String> PanelDirection_Default
        {
            get
            {
                return m_PanelDirection_Default;
            }
            set
            {
                m_PanelDirection_Default = value;
                FireModelChangeNotification(this, "PanelDirection_Default");
            }
        }

        /// <summary>
        /// PSF is a single registered double with no _Default partner.
        /// </summary>
        public DataAttribute<double> PSF
        {
            get
            {
                return m_PSF;
            }
            set
            {
                m_PSF = value;
                FireModelChangeNotification(this, "PSF");
            }
        }

        public DataAttribute<double> UF_S
        {
            get
            {
                return m_fUF_S;
            }
            set
            {
                m_fUF_S = value;
                FireModelChangeNotification(this, "UF_S");
            }
        }

        public DataAttribute<double> UF_SD
        {
            get
            {
                return m_fUF_SD;
            }
            set
            {
                m_fUF_SD = value;
                FireModelChangeNotification(this, "UF_SD");
            }
        }

        /// <summary>
        /// PltThick has a _Default partner, but PltCor, FLong and Ltor below do not.
        /// </summary>
        public DataAttribute<double> PltThick
        {
            get
            {
                return m_fPltThick;
            }
            set
            {
                m_fPltThick = value;
                FireModelChangeNotification(this, "PltThick");
            }
        }

        public DataAttribute<double> PltThick_Default
        {
            get
            {
                return m_fPltThick_Default;
            }
            set
            {
                m_fPltThick_Default = value;
                FireModelChangeNotification(this, "PltThick_Default");
            }
        }


        public DataAttribute<double> PltCor
        {
            get
            {
                return m_fPltCor;
            }
            set
            {
                m_fPltCor = value;
                FireModelChangeNotification(this, "PltCor");
            }
        }

        public DataAttribute<double> FLong
        {
            get
            {
                return m_fFLong;
            }
            set
            {
                m_fFLong = value;
                FireModelChangeNotification(this, "FLong");
            }
        }

        public DataAttribute<double> Ltor
        {
            get
            {
                return m_fLtor;
            }
            set
            {
                m_fLtor = value;
                FireModelChangeNotification(this, "Ltor");
            }
        }

        /// <summary>
        /// Stf1MatType and Stf2MatType each raise only their own notification name, so a listener
        /// for the panel MaterialType is not told about them.
        /// </summary>
        public DataAttribute<String> Stf1MatType
        {
            get
            {
                return m_stf1Mat;
            }
            set
            {
                m_stf1Mat = value;
                FireModelChangeNotification(this, "Stf1MatType");
            }
        }

        public DataAttribute<String> Stf1MatType_Default
        {
            get
            {
                return m_stf1Mat_Default;
            }
            set
            {
                m_stf1Mat_Default = value;
                FireModelChangeNotification(this, "Stf1MatType_Default");
            }
        }

        public DataAttribute<String> Stf2MatType
        {
            get
            {
                return m_stf2Mat;
            }
            set
            {
                m_stf2Mat = value;
                FireModelChangeNotification(this, "Stf2MatType");
            }
        }

        public DataAttribute<String> Stf2MatType_Default
        {
            get
            {
                return m_stf2Mat_Default;
            }
            set
            {
                m_stf2Mat_Default = value;
                FireModelChangeNotification(this, "Stf2MatType_Default");
            }
        }

        public DataAttribute<String> Stf1EndBnd
        {
            get
            {
                return m_iStf1EndBn;
            }
            set
            {
                m_iStf1EndBn = value;
                FireModelChangeNotification(this, "Stf1EndBnd");
            }
        }

        /// <summary>
        /// This property and the other _Default properties with a one-line getter behave exactly
        /// like the expanded ones.
        /// </summary>
        public DataAttribute<String> Stf1EndBnd_Default
        {
            get { return m_iStf1EndBn_Default; }
            set
            {
                m_iStf1EndBn_Default = value;
                FireModelChangeNotification(this, "Stf1EndBnd_Default");
            }
        }

        public DataAttribute<String> Stf2EndBnd
        {
            get
            {
                return m_iStf2EndBn;
            }
            set
            {
                m_iStf2EndBn = value;
                FireModelChangeNotification(this, "Stf2EndBnd");
            }
        }

        public DataAttribute<String> Stf2EndBnd_Default
        {
            get { return m_iStf2EndBn_Default; }
            set
            {
                m_iStf2EndBn_Default = value;
                FireModelChangeNotification(this, "Stf2EndBnd_Default");
            }
        }



        public DataAttribute<String> Stf1EndSniped
        {
            get
            {
                return m_iStf1EndSniped;
            }
            set
            {
                m_iStf1EndSniped = value;
                FireModelChangeNotification(this, "Stf1EndSniped");
            }
        }

        public DataAttribute<String> Stf1EndSniped_Default
        {
            get { return m_iStf1EndSniped_Default; }
            set
            {
                m_iStf1EndSniped_Default = value;
                FireModelChangeNotification(this, "Stf1EndSniped_Default");
            }
        }

        public DataAttribute<String> Stf2EndSniped
        {
            get
            {
                return m_iStf2EndSniped;
            }
            set
            {
                m_iStf2EndSniped = value;
                FireModelChangeNotification(this, "Stf2EndSniped");
            }
        }

        public DataAttribute<String> Stf2EndSniped_Default
        {
            get { return m_iStf2EndSniped_Default; }
            set
            {
                m_iStf2EndSniped_Default = value;
                FireModelChangeNotification(this, "Stf2EndSniped_Default");
            }
        }

        /// <summary>
        /// Stf1Profile and Stf2Profile expose StiffenerProfileType values directly rather than
        /// through wrappers, and they have no registered key. The notification name "Stf1Profile"
        /// is the only name attached to this value.
        /// </summary>
        public StiffenerProfileType Stf1Profile
        {
            get
            {
                return m_stf1Prof;
            }
            set
            {
                m_stf1Prof = value;
                FireModelChangeNotification(this, "Stf1Profile");
            }
        }

        public StiffenerProfileType Stf2Profile
        {
            get
            {
                return m_stf2Prof;
            }
            set
            {
                m_stf2Prof = value;
                FireModelChangeNotification(this, "Stf2Profile");
            }
        }

        public DataAttribute<String> Stf1ProfileDesc
        {
            get
            {
                return m_stf1ProfDesc;
            }
            set
            {
                m_stf1ProfDesc = value;
                FireModelChangeNotification(this, "Stf1ProfileDesc");
            }
        }

        public DataAttribute<String> Stf2ProfileDesc
        {
            get
            {
                return m_stf2ProfDesc;
            }
            set
            {
                m_stf2ProfDesc = value;
                FireModelChangeNotification(this, "Stf2ProfileDesc");
            }
        }

        public DataAttribute<String> Stf1Elems
        {
            get
            {
                return m_stf1Elems;
            }
            set
            {
                m_stf1Elems = value;
                FireModelChangeNotification(this, "Stf1Elems");
            }
        }

        public DataAttribute<String> Stf2Elems
        {
            get
            {
                return m_stf2Elems;
            }
            set
            {
                m_stf2Elems = value;
                FireModelChangeNotification(this, "Stf2Elems");
            }
        }

        /// <summary>
        /// F_EndTop, F_EndBtm, WebOrFlange and Radius are all String wrappers, so any numeric use
        /// needs parsing by the caller.
        /// </summary>
        public DataAttribute<String> F_EndTop
        {
            get
            {
                return m_f_EndTop;
            }
            set
            {
                m_f_EndTop = value;
                FireModelChangeNotification(this, "F_EndTop");
            }
        }

        public DataAttribute<String> F_EndBtm
        {
            get
            {
                return m_f_EndBtm;
            }
            set
            {
                m_f_EndBtm = value;
                FireModelChangeNotification(this, "F_EndBtm");
            }
        }

        public DataAttribute<String> WebOrFlange
        {
            get
            {
                return m_iWebOrFlange;
            }
            set
            {
                m_iWebOrFlange = value;
                FireModelChangeNotification(this, "WebOrFlange");
            }
        }

        public DataAttribute<String> Radius
        {
            get
            {
                return m_fRadius;
            }
            set
            {
                m_fRadius = value;
                FireModelChangeNotification(this, "Radius");
            }
        }

        public DataAttribute<double> Ftran
        {
            get
            {
                return m_ftran;
            }
            set
            {
                m_ftran = value;
                FireModelChangeNotification(this, "Ftran");
            }
        }

        public DataAttribute<double> Stf1CorrAddition
        {
            get
            {
                return m_stf1CorrAdd;
            }
            set
            {
                m_stf1CorrAdd = value;
                FireModelChangeNotification(this, "Stf1CorrAddition");
            }
        }

        public DataAttribute<double> Stf2CorrAddition
        {
            get
            {
                return m_stf2CorrAdd;
            }
            set
            {
                m_stf2CorrAdd = value;
                FireModelChangeNotification(this, "Stf2CorrAddition");
            }
        }

        public DataAttribute<String> Stf1StiffenerSide
        {
            get
            {
                return m_stf1stiffside;
            }
            set
            {
                m_stf1stiffside = value;
                FireModelChangeNotification(this, "Stf1StiffenerSide");
            }
        }

        public DataAttribute<String> Stf2StiffenerSide
        {
            get
            {
                return m_stf2stiffside;
            }
            set
            {
                m_stf2stiffside = value;
                FireModelChangeNotification(this, "Stf2StiffenerSide");
            }
        }

        public DataAttribute<String> EndBoundary
        {
            get
            {
                return m_EndBoundary;
            }
            set
            {
                m_EndBoundary = value;
                FireModelChangeNotification(this, "EndBoundary");
            }
        }

        public DataAttribute<String> EndSniped
        {
            get
            {
                return m_EndSniped;
            }
            set
            {
                m_EndSniped = value;
                FireModelChangeNotification(this, "EndSniped");
            }
        }

        /// <summary>
        /// StiffenerProfile is a panel-level text value, distinct from the StiffenerProfileType
        /// properties Stf1Profile and Stf2Profile.
        /// </summary>
        public DataAttribute<String> StiffenerProfile
        {
            get
            {
                return m_StiffenerProfile;
            }
            set
            {
                m_StiffenerProfile = value;
                FireModelChangeNotification(this, "StiffenerProfile");
            }
        }
        /// <summary>
        /// PlateUF and the other result properties are plain stores like the inputs. Writing one
        /// does not update MaxUF or EtaOverAll.
        /// </summary>
        public DataAttribute<double> PlateUF
        {
            get
            {
                return m_plateUF;
            }
            set
            {
                m_plateUF = value;
                FireModelChangeNotification(this, "PlateUF");
            }
        }

        /// <summary>
        /// EtaOverAll is the panel-level figure next to Stf1EtaOverAll and Stf2EtaOverAll. None of
        /// the three is derived from the others here.
        /// </summary>
        public DataAttribute<double> EtaOverAll
        {
            get
            {
                return m_etaOverAll;
            }
            set
            {
                m_etaOverAll = value;
                FireModelChangeNotification(this, "EtaOverAll");
            }
        }
        public DataAttribute<double> Stf1EtaOverAll
        {
            get
            {
                return m_Stf1etaOverAll;
            }
            set
            {
                m_Stf1etaOverAll = value;
                FireModelChangeNotification(this, "Stf1EtaOverAll");
            }
        }

        public DataAttribute<double> Stf2EtaOverAll
        {
            get
            {
                return m_Stf2etaOverAll;
            }
            set
            {
                m_Stf2etaOverAll = value;
                FireModelChangeNotification(this, "Stf2EtaOverAll");
            }
        }

        /// <summary>
        /// Stf1PUF, Stf1SUF, Stf2PUF and Stf2SUF are four independent figures, and each setter
        /// raises only its own name.
        /// </summary>
        public DataAttribute<double> Stf1PUF
        {
            get
            {
                return m_stf1PUF;
            }
            set
            {
                m_stf1PUF = value;
                FireModelChangeNotification(this, "Stf1PUF");
            }
        }

        public DataAttribute<double> Stf1SUF
        {
            get
            {
                return m_stf1SUF;
            }
            set
            {
                m_stf1SUF = value;
                FireModelChangeNotification(this, "Stf1SUF");
            }
        }

        public DataAttribute<double> Stf2PUF
        {
            get
            {
                return m_stf2PUF;
            }
            set
            {
                m_stf2PUF = value;
                FireModelChangeNotification(this, "Stf2PUF");
            }
        }

        public DataAttribute<double> Stf2SUF
        {
            get
            {
                return m_stf2SUF;
            }
            set
            {
                m_stf2SUF = value;
                FireModelChangeNotification(this, "Stf2SUF");
            }
        }

        /// <summary>
        /// MaxUF is stored, not computed: it keeps the last assigned value even if PlateUF or the
        /// stiffener figures change afterwards.
        /// </summary>
        public DataAttribute<double> MaxUF
        {
            get
            {
                return m_maxUF;
            }
            set
            {
                m_maxUF = value;
                FireModelChangeNotification(this, "MaxUF");
            }
        }

        public DataAttribute<int> WorstLcID
        {
            get
            {
                return m_worstlcID;
            }
            set
            {
                m_worstlcID = value;
                FireModelChangeNotification(this, "WorstLcID");
            }
        }

        /// <summary>
        /// The notification name here is "Stf1worstlcID", the same spelling as the registration
        /// key, not the property name.
        /// </summary>
        public DataAttribute<int> Stf1WorstLcID
        {
            get
            {
                return m_Stf1worstlcID;
            }
            set
            {
                m_Stf1worstlcID = value;
                FireModelChangeNotification(this, "Stf1worstlcID");
            }
        }

        public DataAttribute<int> Stf2WorstLcID
        {
            get
            {
                return m_Stf2worstlcID;
            }
            set
            {
                m_Stf2worstlcID = value;
                FireModelChangeNotification(this, "Stf2worstlcID");
            }
        }

        public DataAttribute<double> hw1

        {
            get
            {
                return m_hw1;
            }
            set
            {
                m_hw1 = value;
                FireModelChangeNotification(this, "hw1");
            }
        }

        public DataAttribute<double> hw1_Default

        {
            get
            {
                return m_hw1_Default;
            }
            set
            {
                m_hw1_Default = value;
                FireModelChangeNotification(this, "hw1_Default");
            }
        }
        public DataAttribute<double> hw2
        {
            get
            {
                return m_hw2;
            }
            set
            {
                m_hw2 = value;
                FireModelChangeNotification(this, "hw2");
            }
        }

        public DataAttribute<double> hw2_Default

        {
            get
            {
                return m_hw2_Default;
            }
            set
            {
                m_hw2_Default = value;
                FireModelChangeNotification(this, "hw2_Default");
            }
        }
        /// <summary>
        /// tw1 and tw2 follow the same swap-and-notify pattern as hw1 and hw2, each paired with its
        /// own _Default.
        /// </summary>
        public DataAttribute<double> tw1
        {
            get
            {
                return m_tw1;
            }
            set
            {
                m_tw1 = value;
                FireModelChangeNotification(this, "tw1");
            }
        }

        public DataAttribute<double> tw1_Default
        {
            get
            {
                return m_tw1_Default;
            }
            set
            {
                m_tw1_Default = value;
                FireModelChangeNotification(this, "tw1_Default");
            }
        }

        public DataAttribute<double> tw2
        {
            get
            {
                return m_tw2;
            }
            set
            {
                m_tw2 = value;
                FireModelChangeNotification(this, "tw2");
            }
        }

        public DataAttribute<double> tw2_Default
        {
            get
            {
                return m_tw2_Default;
            }
            set
            {
                m_tw2_Default = value;
                FireModelChangeNotification(this, "tw2_Default");
            }
        }

        /// <summary>
        /// bf1 and the other NDataAttribute properties follow the same get, swap and notify
        /// pattern; only the wrapper type differs.
        /// </summary>
        public NDataAttribute<double> bf1
        {
            get
            {
                return m_bf1;
            }
            set
            {
                m_bf1 = value;
                FireModelChangeNotification(this, "bf1");
            }
        }

        /// <summary>
        /// The property name, its notification name and its registration key all use the spelling
        /// bf1_Defaut.
        /// </summary>
        public NDataAttribute<double> bf1_Defaut
        {
            get { return m_bf1_Default; }
            set
            {
                m_bf1_Default = value;
                FireModelChangeNotification(this, "bf1_Defaut");
            }
        }

        public NDataAttribute<double> bf2
        {
            get
            {
                return m_bf2;
            }
            set
            {
                m_bf2 = value;
                FireModelChangeNotification(this, "bf2");
            }
        }

        public NDataAttribute<double> bf2_Default
        {
            get
            {
                return m_bf2_Default;
            }
            set
            {
                m_bf2_Default = value;
                FireModelChangeNotification(this, "bf2_Default");
            }
        }

        public NDataAttribute<double> tf1
        {
            get
            {
                return m_tf1;
            }
            set
            {
                m_tf1 = value;
                FireModelChangeNotification(this, "tf1");
            }
        }

        public NDataAttribute<double> tf1_Default
        {
            get
            {
                return m_tf1_Default;
            }
            set
            {
                m_tf1_Default = value;
                FireModelChangeNotification(this, "tf1_Default");
            }
        }

        public NDataAttribute<double> tf2

        {
            get
            {
                return m_tf2;
            }
            set
            {
                m_tf2 = value;
                FireModelChangeNotification(this, "tf2");
            }
        }

        public NDataAttribute<double> tf2_Default
        {
            get
            {
                return m_tf2_Default;
            }
            set
            {
                m_tf2_Default = value;
                FireModelChangeNotification(this, "tf2_Default");
            }
        }

        /// <summary>
        /// Stf1b1 and Stf2b1 use the same NDataAttribute wrapper as bf and tf, and each has its own
        /// _Default partner.
        /// </summary>
        public NDataAttribute<double> Stf1b1
        {
            get
            {
                return m_Stf1b1;
            }
            set
            {
                m_Stf1b1 = value;
                FireModelChangeNotification(this, "Stf1b1");
            }
        }

        public NDataAttribute<double> Stf1b1_Default
        {
            get
            {
                return m_Stf1b1_Default;
            }
            set
            {
                m_Stf1b1_Default = value;
                FireModelChangeNotification(this, "Stf1b1_Default");
            }
        }

        public NDataAttribute<double> Stf2b1
        {
            get
            {
                return m_Stf2b1;
            }
            set
            {
                m_Stf2b1 = value;
                FireModelChangeNotification(this, "Stf2b1");
            }
        }

        public NDataAttribute<double> Stf2b1_Default
        {
            get
            {
                return m_Stf2b1_Default;
            }
            set
            {
                m_Stf2b1_Default = value;
                FireModelChangeNotification(this, "Stf2b1_Default");
            }
        }

        /// <summary>
        /// ProfType1 holds text and is not linked in this class to the StiffenerProfileType held by
        /// Stf1Profile.
        /// </summary>
        public DataAttribute<String> ProfType1
        {
            get
            {
                return m_ProfType1;
            }
            set
            {
                m_ProfType1 = value;
                FireModelChangeNotification(this, "ProfType1");
            }
        }

        public DataAttribute<String> ProfType1_Default
        {
            get { return m_ProfType1_Default; }
            set
            {
                m_ProfType1_Default = value;
                FireModelChangeNotification(this, "ProfType1_Default");
            }
        }

        public DataAttribute<String> ProfType2
        {
            get
            {
                return m_ProfType2;
            }
            set
            {
                m_ProfType2 = value;
                FireModelChangeNotification(this, "ProfType2");
            }
        }

        public DataAttribute<String> ProfType2_Default
        {
            get { return m_ProfType2_Default; }
            set
            {
                m_ProfType2_Default = value;
                FireModelChangeNotification(this, "ProfType2_Default");
            }
        }

        public DataAttribute<String> Remarks
        {
            get
            {
                return m_Remarks;
            }
            set
            {
                m_Remarks = value;
                FireModelChangeNotification(this, "Remarks");
            }
        }

        /// <summary>
        /// The constructor sets this flag to false, and nothing in this class sets it back to true,
        /// so any change to true comes from outside the class.
        /// </summary>
        public DataAttribute<bool> IsPanelModified
        {
            get
            {
                return m_IsPanelModified;
            }
            set
            {
                m_IsPanelModified = value;
                FireModelChangeNotification(this, "IsPanelModified");
            }
        }

        /// <summary>
        /// This override lets the base type read and write the timestamp through _lastUpdateTS, and
        /// the setter may adjust the value it has just stored. For example, with the check on,
        /// assigning 09:00 when the local clock reads 10:00 stores about 10:00, while assigning
        /// 11:00 keeps 11:00.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return _lastUpdateTS;
            }
            set
            {
                // The assigned value is stored before it is tested. DateTime.CompareTo compares
                // ticks without looking at Kind, so a UTC value is compared as if it were local
                // time.
                _lastUpdateTS = value;
                // The stored timestamp is replaced by the current local time only when it lies in
                // the past and the time stamp check is on, so a future value, or any value while
                // the check is off (DisableTSDateCheck), is kept exactly as assigned.
                if (_lastUpdateTS.CompareTo(DateTime.Now) < 0)
                {
                    // DisableTSDateCheck is called only for past values, so it is not called at
                    // all when the assigned time lies in the future.
                    if (!CsrsFrameworkHelper.DisableTSDateCheck())
                    {
                        // DateTime.Now is read again here, so the stored value is the time at this
                        // line, slightly later than the time used in the comparison.
                        _lastUpdateTS = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Every quick buckling row names the PanelBucklingModel of the root object as its
        /// dependent model. The root is resolved afresh on each call rather than cached.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            // The root object is fetched from the container under the name "Root". If that call
            // returns null, the property access on the next line throws NullReferenceException.
            Root rootEntity = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            // The quick buckling panels are the panels of the panel buckling model.
            return rootEntity.PanelBucklingModel;
        }

        /// <summary>
        /// Is Valid method to detect whether to save the object
        /// This method called under model
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // No field is inspected, so every instance reports itself as valid for saving,
            // whatever its values, including empty or default ones.
            return true;
        }

        private void AddValidationRules()
        {
        }

        /// <summary>
        /// This override makes the validation key unique per panel before handing it to the base
        /// class, which receives the same error holder unchanged.
        /// </summary>
        protected override bool ValidateObject(String key, CsrsValidationError ErrorInfo)
        {
            // The validation key is the property key joined directly to this item's UniqueID, so
            // two panels validating the same property produce distinct keys, for example
            // "Length" with UniqueID "QuickBucklingModel42" gives "LengthQuickBucklingModel42".
            String fullkey = key + this.UniqueID.ToString();
            // The composed key and the error holder go to the base check; the private
            // three-argument ValidateField below is a different method.
            return base.ValidateObject(fullkey, ErrorInfo);
        }

        /// <summary>
        /// ValidateField turns a code into either a new error object or the removal of an existing
        /// list entry. It takes the code, a key and the current error object, and it returns either
        /// a fresh CsrsValidationError or the ErrorInfo it was given.
        /// </summary>
        private CsrsValidationError ValidateField(string error, string key, CsrsValidationError ErrorInfo)
        {
            {
                // Only the exact string "N0000" takes the removal branch. Any other value, null
                // included, builds a new error.
                if (error != "N0000")
                {
                    // The new error carries the key, an empty second argument, the code, the fixed
                    // text "QuickBucklingModel" and the runtime class name. It is returned to the
                    // caller and is not added to ValidationManager here.
                    ErrorInfo = ErrorInfo = new CsrsValidationError(key, "", error, "QuickBucklingModel", className: this.GetType().Name);
                }
                else
                {
                    // For example, the key "hw1" also matches an entry whose path contains
                    // "hw1_Default", so clearing hw1 can remove that entry instead if it comes
                    // first in the list.
                    CsrsValidationError e = null;
                    // Matching uses Contains on the error's key path, so a key that is a substring of
                    // another location can match that other entry; only the first match is deleted
                    // per call.
                    e = ValidationManager.ErrorList.FirstOrDefault(x => x.ItemPath.Contains(key));
                    // If no entry matches, FirstOrDefault yields null, and the method returns
                    // without touching the list.
                    if (e != null)
                        ValidationManager.RemoveError(e);
                }

            }
            // In the removal branch the returned object is the ErrorInfo that was passed in,
            // unchanged, so a caller that passed null gets null back.
            return ErrorInfo;
        }
    }
}
