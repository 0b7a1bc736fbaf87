/*
 * Computes the loads for one LoadSet, with a static path and a per-load-case dynamic path.
 * Calculate first sets up shared state, builds and registers the static pressure calculator, and
 * builds a static force calculator when the load set has a force type. If the load set's LoadType
 * is None, it makes one intermediate load set and returns. Otherwise it walks every non-None
 * EnumLoadCase, rebuilds the dynamic calculators for each case and makes one intermediate load set
 * per case. When Composite.IntermediateCalc is on, each intermediate load set also gets recorded
 * entries with section references. Every intermediate load set ends up in m_strakeIntermediate.
 */
namespace Csrs.RuleEngine
{
    using Singletons;
    using Csrs.Common;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using System;

    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        /// <summary>
        /// Overwrites the calculator fields and appends to m_strakeIntermediate on each call;
        /// m_intermediateLoadSetId carries across calls because it is passed by ref.
        /// </summary>
        public override void Calculate(LoadSet loadSet)
        {
            // Runs before anything else, since the calculators built below take the same loadSet
            // and holder values this step receives.
            Accessors.SingletonHolder050.Prepare(Accessors.SharedValueHolder048.Get(this), Accessors.Cedar.Get(this), Accessors.StaticHolder032.Get(this), Accessors.SharedHolder097.Get(this), loadSet, Accessors.InstanceHolder1118.Get(this), Accessors.SingletonHolder1204.Get(this));
            Accessors.InstanceHolder1186.SetDescription(Accessors.SharedHolder106.Get(loadSet), "Internal static pressure");
            Accessors.InstanceHolder1186.SetDescription(Accessors.StaticHolder074.Get(loadSet), "External static pressure");
            // The pressure calculator is registered on the object reached through StaticHolder0352
            // and SelfHolder081. The static force calculator below reads its first argument back
            // through that same chain, so keep the registration before the force calculator is
            // created.
            this.m_staticPressureCalculator = Accessors.InstanceHolder1244.Create(loadSet, Accessors.StaticHolder032.Get(this), Accessors.StaticHolder0352.Get(this));
            Accessors.CalculatorRegistry.Register(Accessors.SelfHolder081.Get(Accessors.StaticHolder0352.Get(this)), m_staticPressureCalculator);
            // Force calculation is optional: a ForceType of None skips the force calculator and
            // the two load descriptions.
            if (Accessors.InstanceHolder0166.Get(loadSet) != ForceType.None)
            {
                Accessors.InstanceHolder1186.SetDescription(Accessors.Sentinel071.Get(loadSet), "Static load");
                Accessors.InstanceHolder1186.SetDescription(Accessors.SelfHolder120.Get(loadSet), " Total load due to steel coil cargo");
                // The static variant gets no acceleration or load case; compare the dynamic
                // variant in the loop, which adds acceleration, enumLoadCase and SharedHolder128.
                this.m_staticForceCalculator = Accessors.SingletonHolder1215.Create(Accessors.StaticHolder0462.Get(Accessors.IntermediatePressureAccessor.Get(Accessors.SelfHolder081.Get(Accessors.StaticHolder0352.Get(this)))), Accessors.InstanceHolder0425.Get(Accessors.InstanceHolder1316.Get(Accessors.Cedar.Get(this))), Accessors.StaticHolder0592.Get(Accessors.Cedar.Get(this)), Accessors.InstanceHolder0157.Get(Accessors.Sentinel009.Get(Accessors.Cedar.Get(this))), Accessors.StaticHolder032.Get(this), Accessors.InstanceHolder1118.Get(this));
                Accessors.StaticHolder06.Apply(loadSet, this.m_staticForceCalculator);
            }
            // A LoadType of None selects the static-only path, which returns at its end and never
            // reaches the per-load-case loop.
            if (Accessors.SingletonHolder1232.Get(loadSet) == LoadType.None)
            {
                // The load calculator is registered on the SingletonHolder1094 object of
                // InstanceHolder1118. The same object is passed to the intermediate load set
                // created below, so registration comes first.
                this.m_staticHGLoadCalculator = Accessors.SingletonHolder1434.Create(loadSet, Accessors.InstanceHolder1118.Get(this));
                Accessors.InstanceHolder0376.Register(Accessors.SingletonHolder1094.Get(Accessors.InstanceHolder1118.Get(this)), m_staticHGLoadCalculator);
                this.m_localScantlingEppCalculator = Accessors.InstanceHolder124.Create(Accessors.InstanceHolder1118.Get(this), loadSet, Accessors.Cedar.Get(this), Accessors.SingletonHolder1204.Get(this));
                Accessors.SingletonHolder0384.Register(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)), m_localScantlingEppCalculator);
                // m_intermediateLoadSetId is passed by ref, so the factory can update it and the
                // next Create call sees the new value. The trailing null and the value from
                // SharedHolder097 stand where the dynamic path passes its load case and
                // acceleration.
                IntermediateLoadSet intermediateLoadSet = Accessors.Slot60.Create(ref m_intermediateLoadSetId, Accessors.SingletonHolder1094.Get(Accessors.InstanceHolder1118.Get(this)), Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)), loadSet, true, Accessors.Cedar.Get(this), Accessors.StaticHolder032.Get(this), Accessors.SingletonHolder0012.Get(Accessors.SharedHolder097.Get(this)), null);
                // The intermediate load set is always created and stored at the end. This flag
                // only controls whether its entries are initialised and recorded.
                if (Composite.IntermediateCalc)
                {
                    Accessors.SingletonHolder1424.Initialize(this, intermediateLoadSet);
                    // Entries are recorded only when the value reached through the intermediate's
                    // load-set id is null, so an already-filled one is left untouched.
                    if (Accessors.SingletonHolder083.Get(Accessors.LoadSetIdAccessor.Get(Accessors.SharedHolder143.Get(intermediateLoadSet))) == null && Composite.IntermediateCalc)
                    {
                        // Pressure entries are written when either the internal or the external
                        // pressure type is set; both None skips them.
                        if (Accessors.SingletonHolder0325.Get(loadSet) != InternalPressureType.None || Accessors.StaticHolder61.Get(loadSet) != ExternalPressureType.None)
                        {
                            // The first Record uses the load-set id as its first argument and
                            // empty references. The Records after it all take the
                            // StaticHolder006/SingletonHolder1344 value first and a rule reference
                            // third.
                            Accessors.SingletonHolder1075.Record(Accessors.LoadSetIdAccessor.Get(Accessors.SharedHolder143.Get(intermediateLoadSet)), Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), "", "");
                            // SelfHolder061 is invoked between the load-set id record and the
                            // entries that cite 1-6-4/1.1.1, so those later records follow the
                            // invoked step.
                            Accessors.SelfHolder061.Invoke(this, intermediateLoadSet, loadSet, Accessors.InstanceHolder1118.Get(this));
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SelfHolder123.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), "1-6-4/1.1.1", "");
                            // The extra 1-6-4/Symbols entry is added only for the TankSym_Wave
                            // load set id.
                            if (Accessors.Holder134.Get(Accessors.LoadSetIdAccessor.Get(loadSet)) == EnumLoadSetId.TankSym_Wave)
                            {
                                Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.Holder087.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), "1-6-4/Symbols", "");
                            }
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SingletonHolder0242.Get(Accessors.SharedHolder143.Get(intermediateLoadSet)), "1-6-2/Table 1", "");
                        }
                        if (Accessors.InstanceHolder0166.Get(loadSet) != ForceType.None)
                        {
                            // The material model is taken here because its value is recorded
                            // further down as the plate yield stress in N/mm2.
                            MaterialModel materialModel = Accessors.InstanceHolder0102.Get(Accessors.StaticHolder0462.Get(Accessors.InstanceHolder89.Get(Accessors.Cedar.Get(this))));
                            Accessors.SingletonHolder1075.Record(Accessors.LoadSetIdAccessor.Get(Accessors.SharedHolder143.Get(intermediateLoadSet)), Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), "", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SelfHolder120.Get(Accessors.SharedHolder143.Get(intermediateLoadSet)), "", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SelfHolder123.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), "1-6-4/1.1.1", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.InstanceHolder56.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this))), "2-1-3/2.3.1", "");
                            Accessors.StaticHolder66.Set(Accessors.InstanceHolder56.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SingletonHolder083.Get(Accessors.InstanceHolder56.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            Accessors.SingletonHolder1034.Assign(Accessors.InstanceHolder56.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.InstanceHolder0205.ReadValue(Accessors.InstanceHolder56.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            Accessors.StaticHolder66.Set(Accessors.InstanceHolder1036.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SingletonHolder083.Get(Accessors.InstanceHolder1036.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet)), Accessors.SharedHolder031.Format(Accessors.InstanceHolder0205.ReadValue(Accessors.SingletonHolder0642.Get(materialModel)), "Specified minimum yield stress for plate, ReH", "N/mm2"), "1-1-4/2.2.1", "");
                            // Same call as in the dynamic path, except that the fifth argument
                            // here is SharedHolder097 rather than the per-case acceleration.
                            Accessors.SingletonHolder1035.Invoke(this, intermediateLoadSet, loadSet, Accessors.InstanceHolder1118.Get(this), Accessors.SharedHolder097.Get(this), Accessors.StaticHolder032.Get(this));
                        }
                    }
                }
                // The single static intermediate load set is appended whether or not intermediate
                // recording ran. The return then skips all dynamic work.
                Accessors.StaticHolder1242.Get(m_strakeIntermediate).Add(intermediateLoadSet);
                return;
            }
            // Dynamic-path setup passes SharedHolder128 and StaticHolder0352 where the static
            // setup at the top passed StaticHolder032 and other holders.
            Accessors.SharedHolder022.Prepare(Accessors.SharedValueHolder048.Get(this), Accessors.Cedar.Get(this), Accessors.SharedHolder128.Get(this), Accessors.SharedHolder097.Get(this), loadSet, Accessors.StaticHolder0352.Get(this));
            // Enum.GetValues returns the values in ascending order of their underlying numbers, so
            // load cases are handled and appended in that order. None is included and filtered out
            // just below.
            foreach (EnumLoadCase enumLoadCase in Enum.GetValues(typeof(EnumLoadCase)))
            {
                if (enumLoadCase != EnumLoadCase.None)
                {
                    // The acceleration is read once per case and shared by the dynamic pressure
                    // calculator, the load calculator, the force calculator and the intermediate
                    // load set.
                    Acceleration acceleration = Accessors.SingletonHolder0175.Get(Accessors.SharedHolder097.Get(this));
                    // These fields are replaced on every iteration, so after the loop they hold
                    // the calculators of the last load case handled.
                    this.m_dynamicPressureCalculator = Accessors.InstanceHolder015.Create(Accessors.StaticHolder032.Get(this), Accessors.SharedHolder128.Get(this), acceleration, Accessors.StaticHolder0352.Get(this));
                    this.m_dynamicHGLoadCalculator = Accessors.DynamicHgLoadCalculatorFactory.Create(loadSet, acceleration, Accessors.SharedHolder128.Get(this), Accessors.InstanceHolder1118.Get(this));
                    // Fresh objects are set on loadSet for each load case, replacing whatever the
                    // previous iteration left there.
                    Accessors.SingletonHolder1045.Set(loadSet, Accessors.InstanceHolder1265.Create());
                    Accessors.SingletonHolder0815.Set(loadSet, Accessors.InstanceHolder1132.Create());
                    Accessors.Holder088.Set(loadSet, Accessors.InstanceHolder0023.Create());
                    Accessors.InstanceHolder1186.SetDescription(Accessors.StaticHolder97.Get(loadSet), "Internal dynamic pressure");
                    Accessors.InstanceHolder1186.SetDescription(Accessors.SelfHolder118.Get(loadSet), "External dynamic pressure");
                    Accessors.InstanceHolder0193.Prepare(Accessors.SharedValueHolder048.Get(this), Accessors.Cedar.Get(this), loadSet, enumLoadCase, Accessors.InstanceHolder1118.Get(this));
                    // Both dynamic pressure values are set to null before the dynamic pressure
                    // calculator runs for this case. Each case therefore starts from null rather
                    // than from the previous case's values.
                    Accessors.StaticHolder66.Set(Accessors.StaticHolder97.Get(loadSet), null);
                    Accessors.StaticHolder66.Set(Accessors.SelfHolder118.Get(loadSet), null);
                    // The calculator is run for this enumLoadCase before it is registered on the
                    // same object the static pressure calculator was registered on.
                    Accessors.InstanceHolder0195.Invoke(this.m_dynamicPressureCalculator, loadSet, enumLoadCase, Accessors.InstanceHolder1118.Get(this));
                    Accessors.CalculatorRegistry.Register(Accessors.SelfHolder081.Get(Accessors.StaticHolder0352.Get(this)), m_dynamicPressureCalculator);
                    if (Accessors.InstanceHolder0166.Get(loadSet) != ForceType.None)
                    {
                        Accessors.InstanceHolder1186.SetDescription(Accessors.Sentinel071.Get(loadSet), "Static load");
                        Accessors.InstanceHolder1186.SetDescription(Accessors.SelfHolder021.Get(loadSet), "Dynamic load");
                        Accessors.InstanceHolder1186.SetDescription(Accessors.SelfHolder120.Get(loadSet), "Total load");
                        // Like the static force calculator, this one reads its first argument
                        // through the object the pressure calculator was just registered on. It
                        // also receives the acceleration and the current load case.
                        this.m_dynamicForceCalculator = Accessors.InstanceHolder1194.Create(Accessors.StaticHolder0462.Get(Accessors.IntermediatePressureAccessor.Get(Accessors.SelfHolder081.Get(Accessors.StaticHolder0352.Get(this)))), Accessors.InstanceHolder0425.Get(Accessors.InstanceHolder1316.Get(Accessors.Cedar.Get(this))), Accessors.StaticHolder0592.Get(Accessors.Cedar.Get(this)), Accessors.InstanceHolder0157.Get(Accessors.Sentinel009.Get(Accessors.Cedar.Get(this))), acceleration, enumLoadCase, Accessors.SharedHolder128.Get(this), Accessors.InstanceHolder1118.Get(this), Accessors.StaticHolder032.Get(this));
                        Accessors.StaticHolder06.Apply(loadSet, this.m_dynamicForceCalculator);
                    }
                    // The load case is set on the load calculator before registration, so the
                    // registered calculator carries the current case.
                    Accessors.SharedValueHolder007.Set(this.m_dynamicHGLoadCalculator, enumLoadCase);
                    Accessors.InstanceHolder0376.Register(Accessors.SingletonHolder1094.Get(Accessors.InstanceHolder1118.Get(this)), m_dynamicHGLoadCalculator);
                    this.m_localScantlingEppCalculator = Accessors.InstanceHolder124.Create(Accessors.InstanceHolder1118.Get(this), loadSet, Accessors.Cedar.Get(this), Accessors.SingletonHolder1204.Get(this));
                    Accessors.SingletonHolder0384.Register(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)), m_localScantlingEppCalculator);
                    // The value read from InstanceHolder1118's Sentinel054 is assigned into the
                    // SingletonHolder1094 object before that object is handed to the intermediate
                    // load set below.
                    Accessors.SingletonHolder1034.Assign(Accessors.SingletonHolder075.Get(Accessors.SingletonHolder1094.Get(Accessors.InstanceHolder1118.Get(this))), Accessors.InstanceHolder0205.ReadValue(Accessors.Sentinel054.Get(Accessors.InstanceHolder1118.Get(this))));
                    // Unlike the static path, this passes enumLoadCase and the
                    // acceleration-derived value. m_intermediateLoadSetId is updated by ref once
                    // per case.
                    IntermediateLoadSet intermediateLoadSet2 = Accessors.StaticHolder0852.Create(ref m_intermediateLoadSetId, Accessors.SingletonHolder1094.Get(Accessors.InstanceHolder1118.Get(this)), Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)), loadSet, true, Accessors.Cedar.Get(this), Accessors.StaticHolder032.Get(this), enumLoadCase, Accessors.SingletonHolder0012.Get(acceleration));
                    if (Composite.IntermediateCalc)
                    {
                        Accessors.SingletonHolder1424.Initialize(this, intermediateLoadSet2);
                        // The description and the following record both append the intermediate's
                        // load-case label, so each case's required thickness entry is told apart
                        // by that text.
                        Accessors.InstanceHolder1186.SetDescription(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), "Required net thickness in load case " + Accessors.SingletonHolder1013.Get(Accessors.SingletonHolder0543.Get(intermediateLoadSet2)).ToString());
                        Accessors.SingletonHolder1075.Record(Accessors.LoadSetIdAccessor.Get(Accessors.SharedHolder143.Get(intermediateLoadSet2)), Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), "1-6-4/1.1.1", Accessors.SingletonHolder1013.Get(Accessors.SingletonHolder0543.Get(intermediateLoadSet2)).ToString());
                        // Internal or external pressure must be set for the pressure entries. The
                        // load-set id record is already written above, so it is not repeated here.
                        if (Accessors.SingletonHolder0325.Get(loadSet) != InternalPressureType.None || Accessors.StaticHolder61.Get(loadSet) != ExternalPressureType.None)
                        {
                            Accessors.SelfHolder061.Invoke(this, intermediateLoadSet2, loadSet, Accessors.InstanceHolder1118.Get(this));
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SelfHolder123.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), "1-6-4/1.1.1", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SingletonHolder0242.Get(Accessors.SharedHolder143.Get(intermediateLoadSet2)), "1-6-2/Table 1", "");
                        }
                        if (Accessors.InstanceHolder0166.Get(loadSet) != ForceType.None)
                        {
                            MaterialModel materialModel2 = Accessors.InstanceHolder0102.Get(Accessors.StaticHolder0462.Get(Accessors.InstanceHolder89.Get(Accessors.Cedar.Get(this))));
                            // In this path the total load entry cites 1-4-6/4.2.2, while the
                            // static path records it with an empty reference.
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SelfHolder120.Get(Accessors.SharedHolder143.Get(intermediateLoadSet2)), "1-4-6/4.2.2", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SelfHolder123.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), "1-6-4/1.1.1", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.InstanceHolder56.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), "2-1-3/2.3.1", "");
                            Accessors.SingletonHolder1075.Record(Accessors.SingletonHolder1344.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SharedHolder031.Format(Accessors.InstanceHolder0205.ReadValue(Accessors.SingletonHolder0642.Get(materialModel2)), "Specified minimum yield stress for plate, ReH", "N/mm2"), "1-1-4/2.2.1", "");
                            Accessors.StaticHolder66.Set(Accessors.InstanceHolder56.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SingletonHolder083.Get(Accessors.InstanceHolder56.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            Accessors.SingletonHolder1034.Assign(Accessors.InstanceHolder56.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.InstanceHolder0205.ReadValue(Accessors.InstanceHolder56.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            Accessors.StaticHolder66.Set(Accessors.InstanceHolder1036.Get(Accessors.StaticHolder006.Get(intermediateLoadSet2)), Accessors.SingletonHolder083.Get(Accessors.InstanceHolder1036.Get(Accessors.SingletonHolder1165.Get(Accessors.SingletonHolder1204.Get(this)))));
                            // Receives the current case's acceleration where the static path
                            // passed SharedHolder097.
                            Accessors.SingletonHolder1035.Invoke(this, intermediateLoadSet2, loadSet, Accessors.InstanceHolder1118.Get(this), acceleration, Accessors.StaticHolder032.Get(this));
                        }
                    }
                    // Appended for every non-None load case whether or not recording ran. After
                    // the loop, m_strakeIntermediate gains one entry per case, in enum order.
                    Accessors.StaticHolder1242.Get(m_strakeIntermediate).Add(intermediateLoadSet2);
                }
            }
        }
    }
}
