/*
 * Sets up a calculation context for one hull section. Each constructor resolves shared services
 * from the Unity container, takes the section's strake, stiffener and EPP lists, and reads the
 * project stiffener library from the Root state. The constructor with the hullgppt flag also sorts
 * the strakes and, when the flag is true, creates empty gross and net property dictionaries. The
 * two-argument constructor creates three public result dictionaries instead. Both constructors log
 * any exception and return normally, so a failed step leaves every field assigned after it at its
 * default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.NonRuleCalculationsModule
{
    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Static, so all instances share one kernel, and each constructor call replaces it with
        /// whatever the container resolves.
        /// </summary>
        private static IEyeshotCalculatorKernel m_eyeshot;
        private PrincipleParticularsModel m_ppModel;

        /// <summary>
        /// None of these four maxima is assigned in either constructor, so they start at zero.
        /// </summary>
        private double m_maxVDG;
        private double m_maxVDN;
        private double m_maxY;
        private double m_maxZ;

        private IDataQueryAPI m_modelManager;

        private ObservableCollectionExtention<StiffenersModel> m_currentprofileList;
        private SectionModel m_currSection;
        private List<StrakeModel> m_curstrakeList;
        private List<StiffenerProperty> m_curstiffList;
        private List<EPPModel> m_curEPPList;

        private IInternalApplicationInterface m_calculateProperties;

        private double[] m_sectionProperties;
        private double[] m_vd;


        private int m_curSectID;

        private double m_xLoc;

        private LocalScantlingResultsModel m_localScantRes;
        private double m_stiffnrAngle;

        private SectionalProperties m_GrsSectionalProperties;

        private SectionalProperties m_NetSectionalProperties_HG;

        /// <summary>
        /// Created only by the hullgppt constructor when the flag is true, each with four fixed
        /// keys (asymmetric and symmetric, gross and net); otherwise null.
        /// </summary>
        private Dictionary<string, SectionalProperties> _strakeSectionProp;
        private Dictionary<string, SectionalProperties> _stiffSectionProp;
        /// <summary>
        /// These eight int-keyed maps are created empty, and only when hullgppt is true.
        /// </summary>
        private Dictionary<int, double> _stiffGrsNazDictionay;
        private Dictionary<int, double> _strakeGrsNazDictionay;
        private Dictionary<int, double> _strakeGrsAreaDictionay;
        private Dictionary<int, double> _stiffsGrsAreaDictionay;
        private Dictionary<int, double> _stiffNetNazDictionay;
        private Dictionary<int, double> _strakeNetNazDictionay;
        private Dictionary<int, double> _strakeNetAreaDictionay;
        private Dictionary<int, double> _stiffsNetAreaDictionay;

        /// <summary>
        /// Created only by the two-argument constructor; the hullgppt constructor leaves them null.
        /// </summary>
        public Dictionary<int, object> NetSPEyeshotByStrakeID;
        public Dictionary<int, SectionalProperties> NetSectionalPropertiesByStiffID;
        public Dictionary<int, double[]> NetFlangeWebAreaByStiffID;

        /// <summary>
        /// GPPT Section Modulus Information
        /// </summary>
        public StiffenerSectionModulusInfo(int sectionID, Boolean hullgppt, IInternalApplicationInterface stiffenerCalculator)
        {
            try
            {
                // The ContainerControlledLifetimeManager registration makes later resolves of this
                // name share one StiffenerCalculator instance.
                if (Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI") == null)
                {
                    Composite.GetUnityContainer().RegisterType<IInternalApplicationInterface, StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
                }
                // The cast requires the registered object to implement IEyeshotCalculatorKernel;
                // an InvalidCastException is caught below and leaves every later field unset. The
                // stiffenerCalculator argument is stored separately in m_calculateProperties and
                // is not used here.
                m_eyeshot = (IEyeshotCalculatorKernel)Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                m_ppModel = PrincipleParticularsModel.Instance;
                m_curSectID = sectionID;

                m_modelManager = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
                m_localScantRes = LocalScantlingResultsModel.Instance;
                m_currSection = LongModelinglModel.Instance.GetSection(m_curSectID);

                // If no section has this ID, the three lists stay null but construction continues.
                if (m_currSection != null)
                {
                    m_curstrakeList = m_currSection.StrakeList;
                    // Strakes are ordered numerically by StrakeID, then InternalStrakeID, then
                    // MemberType; IDs "10" and "2" sort as 2 before 10, not as text. A non-numeric
                    // ID makes Convert.ToInt32 throw, and that exception is caught and logged.
                    // ToList yields a new list, so the order of the section's own StrakeList is
                    // untouched.
                    m_curstrakeList = m_curstrakeList.OrderBy(p=> Convert.ToInt32(p.StrakeID.Value)).ThenBy(p=> Convert.ToInt32(p.InternalStrakeID.Value)).ThenBy(p => (p.MemberType.Value)).ToList();
                    m_curstiffList = m_currSection.StiffenersList;
                    m_curEPPList = m_currSection.EppList;
                }

                var currenState = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                // An early return here leaves m_currentprofileList, m_calculateProperties and all
                // the dictionaries null.
                if (currenState == null) return;

                m_currentprofileList = currenState.ProjectLibrary.StiffenersList;
                m_calculateProperties = stiffenerCalculator;
                m_stiffnrAngle = 0;


                // When hullgppt is false, none of the sectional-property or area dictionaries
                // exist.
                if (hullgppt)
                {
                    _strakeSectionProp = new Dictionary<string, SectionalProperties>();
                    _stiffSectionProp = new Dictionary<string, SectionalProperties>();
                    _strakeSectionProp.Add("StrakeAsymGrs", new SectionalProperties());
                    _strakeSectionProp.Add("StrakeSymGrs", new SectionalProperties());
                    _stiffSectionProp.Add("StiffAsymGrs", new SectionalProperties());
                    _stiffSectionProp.Add("StiffSymGrs", new SectionalProperties());
                    _strakeSectionProp.Add("StrakeAsymNet", new SectionalProperties());
                    _strakeSectionProp.Add("StrakeSymNet", new SectionalProperties());
                    _stiffSectionProp.Add("StiffAsymNet", new SectionalProperties());
                    _stiffSectionProp.Add("StiffSymNet", new SectionalProperties());

                    _stiffGrsNazDictionay = new Dictionary<int, double>();
                    _strakeGrsNazDictionay = new Dictionary<int, double>();
                    _strakeGrsAreaDictionay = new Dictionary<int, double>();
                    _stiffsGrsAreaDictionay = new Dictionary<int, double>();
                    _stiffNetNazDictionay = new Dictionary<int, double>();
                    _strakeNetNazDictionay = new Dictionary<int, double>();
                    _strakeNetAreaDictionay = new Dictionary<int, double>();
                    _stiffsNetAreaDictionay = new Dictionary<int, double>();

                }
            }
            catch (Exception ex)
            {
                // Logged at low priority only; the caller receives a partly initialised object
                // with no sign of the failure.
                CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Application, EnumPriority.Low);
            }
        }

        /// <summary>
        /// ACPT Settion Modulus Information
        /// </summary>
        public StiffenerSectionModulusInfo(int sectionID, IInternalApplicationInterface stiffenerCalculator)
        {
            try
            {
                if (Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI") == null)
                {
                    Composite.GetUnityContainer().RegisterType<IInternalApplicationInterface, StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
                }
                m_eyeshot = (IEyeshotCalculatorKernel)Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                m_ppModel = PrincipleParticularsModel.Instance;
                m_curSectID = sectionID;

                m_modelManager = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
                m_localScantRes = LocalScantlingResultsModel.Instance;
                m_currSection = LongModelinglModel.Instance.GetSection(m_curSectID);

                if (m_currSection != null)
                {
                    // Unlike the hullgppt constructor, this one keeps the strakes in the section's
                    // own order.
                    m_curstrakeList = m_currSection.StrakeList;
                    m_curstiffList = m_currSection.StiffenersList;
                    m_curEPPList = m_currSection.EppList;
                   
                }

                var currenState = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                if (currenState == null) return;

                m_currentprofileList = currenState.ProjectLibrary.StiffenersList;
                m_calculateProperties = stiffenerCalculator;
                m_stiffnrAngle = 0;


                // These result maps are created after the Root check, so a missing Root leaves
                // them null.
                NetSPEyeshotByStrakeID = new Dictionary<int, object>();
                NetSectionalPropertiesByStiffID = new Dictionary<int, SectionalProperties>();
                NetFlangeWebAreaByStiffID = new Dictionary<int, double[]>();
            }
            catch (Exception ex)
            {
                // As in the other constructor, the failure is only logged and the caller still
                // receives the object.
                CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Application, EnumPriority.Low);
            }
        }
    }
}
