/*
 * Builds the explanatory calculation tree for the dynamic part of a tank's internal pressure. Each
 * step formats a value with a description and unit, then records it under a parent node with a
 * rule reference. DynamicDetailTree is the entry point. It records the compartment's reference
 * point, branches on the load set's internal dynamic pressure type and load set id, and collects
 * ax and ay from the two private builders, az from LongitudinalAccelerationTree_az, and a
 * structure type built from the intermediate pressure. It then walks the load set's V(j) points,
 * placing each under a Max V(j) node. Each builder catches and reports its own exceptions, so a
 * failure skips only the rest of that builder.
 */
using Singletons;
namespace Csrs
{
    namespace RuleEngine
    {
        using System;
        using System.Linq;
        using Csrs.Common;
        using Csrs.Common.Base;
        using Csrs.Common.CommonEntities.Enumeration;
        using Csrs.DataModel.Entities;
        using Csrs.DataModelModule;
        using Csrs.NonRuleCalculationsModule;

        public partial class InternalPressure
        {
        #region ; private function
            /// <summary>
            /// Creates a structure type object and fills three of its values from values read off
            /// the intermediate pressure, so later calculations can be handed a structure type
            /// without a real structure object.
            /// </summary>
            private IStructureType CreateIStructureTyp(IntermediatePressure interPressure)
            {
                // The object is created before the try block, so a caller always gets an instance
                // back, even if filling it fails.
                Csrs.DataModel.Entities.IStructureType structType = Singletons.InstanceHolder0535.Call();
                try
                {
                    Singletons.InstanceHolder1192.Invoke(structType, Singletons.InstanceHolder0244.Call(Singletons.StaticHolder0462.Invoke(Singletons.IntermediatePressureAccessor.Invoke(interPressure))));
                    Singletons.SingletonHolder0823.Invoke(Singletons.InstanceHolder147.Invoke(structType), Singletons.InstanceHolder0425.Invoke(Singletons.InstanceHolder0912.Invoke(interPressure)));
                    Singletons.SingletonHolder1455.Invoke(Singletons.InstanceHolder0515.Invoke(structType), Singletons.InstanceHolder0157.Invoke(Singletons.InstanceHolder0745.Invoke(interPressure)));
                }
                catch (Exception ex)
                {
                    // A failure is reported with medium priority and not rethrown; any assignments
                    // after the failing one are skipped, and the object is returned as it stands.
                    Singletons.SingletonHolder0675.Call("Internal pressure calculator", ex, EnumCategory.Error, EnumPriority.Medium);
                }
                return structType;
            }
            /// <summary>
            /// Dynamic Pressure - Longitundial accelearation ax
            /// </summary>
            protected DataAttribute<double> LongAccTree_ax(Acceleration acceleration, DataAttribute<double> cogZ)
            {
                // Reads the longitudinal acceleration value from the acceleration data and wraps
                // it as a node described as ax in m/s2. Because it is created outside the try
                // block, the node is returned even if recording its inputs fails.
                DataAttribute<double> value_ax = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder1296.Invoke(Singletons.Slot79.Invoke(acceleration))), "Longitudinal acceleration, ax", "m/s2");

                try
                {
                    // Each Record call attaches one input of the ax formula as a child of
                    // value_ax, tagged with the rule paragraph it comes from; gravity is taken
                    // from the CGD constant sm_g rather than from the acceleration data.
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.SharedHolder050.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.SharedHolder031.Format(Csrs.NonRuleCalculationsModule.CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.Gull.Invoke(acceleration), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.SingletonHolder1392.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.InstanceHolder0756.Invoke(acceleration), "1-4-3/2.2.1", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.InstanceHolder0705.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.Slot71.Invoke(acceleration), "1-4-3/2.2.5", "");

                    // calculationValue refers to the same object as value_ax, so recording under
                    // it adds to the ax node itself.
                    DataAttribute<double> calculationValue = value_ax;

                    // The tank COG Z is copied into a new attribute instead of recording cogZ
                    // directly, so this node gets its own description and metre unit without
                    // changing the caller's cogZ.
                    DataAttribute<double> zValue = Singletons.Newt.Call();
                    Singletons.SingletonHolder1034.Assign(zValue, Singletons.InstanceHolder0205.ReadValue(cogZ));
                    Singletons.InstanceHolder1186.SetDescription(zValue, "Z coordinate of COG of tank, Z");
                    Singletons.InstanceHolder0145.Invoke(zValue, Csrs.DataModelModule.Unit.m.ToString());
                    Singletons.SingletonHolder1075.Record(calculationValue, zValue, "1-4-3/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ax, Singletons.InstanceHolder0967.Invoke(acceleration), "1-4-3/Symbols", "");
                }
                catch (Exception ex)
                {
                    // Reported with high priority and swallowed; the ax node keeps whatever
                    // children were recorded before the failure.
                    Singletons.SingletonHolder0675.Call("Dynamic pressure - longitundial accelearation ax tree formation error", ex, EnumCategory.Error, EnumPriority.High);
                }

                return value_ax;
            }

            /// <summary>
            /// Dynamic Pressure - transverse accelearation ay
            /// </summary>
            protected DataAttribute<double> TransAccTree_ay(Acceleration acceleration, DataAttribute<double> cogZ)
            {
                // Same pattern as the ax builder, but reads the transverse component of the
                // acceleration data and labels it ay.
                DataAttribute<double> value_ay = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.SharedValueHolder014.Invoke(Singletons.Slot79.Invoke(acceleration))), "Transverse acceleration, ay", "m/s2");

                try
                {
                    // Each record attaches one input of the ay formula to value_ay with its rule
                    // paragraph; the referenced paragraphs differ from the ax tree, for example
                    // 2.2.2 and 2.2.4 here against 2.2.1 and 2.2.5 there.
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.Yonder.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.SharedHolder031.Format(Csrs.NonRuleCalculationsModule.CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.Slot86.Invoke(acceleration), "1-4-3/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.InstanceHolder0301.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.InstanceHolder1147.Invoke(acceleration), "1-4-3/2.2.2", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.InstanceHolder0627.Invoke(Singletons.SingletonHolder0012.Invoke(acceleration)), "1-4-2/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.InstanceHolder0217.Invoke(acceleration), "1-4-3/2.2.4", "");

                    // Same object as value_ay, so the Z coordinate below becomes a direct child of
                    // the ay node.
                    DataAttribute<double> calculationValue = value_ay;

                    DataAttribute<double> zValue = Singletons.Newt.Call();
                    Singletons.SingletonHolder1034.Assign(zValue, Singletons.InstanceHolder0205.ReadValue(cogZ));
                    Singletons.InstanceHolder1186.SetDescription(zValue, "Z coordinate of COG of tank, Z");
                    Singletons.InstanceHolder0145.Invoke(zValue, Csrs.DataModelModule.Unit.m.ToString());
                    Singletons.SingletonHolder1075.Record(calculationValue, zValue, "1-4-3/Symbols", "");
                    Singletons.SingletonHolder1075.Record(value_ay, Singletons.InstanceHolder0967.Invoke(acceleration), "1-4-3/Symbols", "");
                }
                catch (Exception ex)
                {
                    Singletons.SingletonHolder0675.Call("Dynamic pressure - transverse accelearation ay tree formation error", ex, EnumCategory.Error, EnumPriority.High);
                }
                // The ay node is returned whether or not the try block completed.
                return value_ay;
            }
        #endregion;

        #region ; protected function
            /// <summary>
            /// Updating DynamicDetailTree
            /// </summary>
            protected void DynamicDetailTree(LoadSet loadSet, HullGirderLoads hullGirderLoads, Acceleration acceleration, CompartmentInformation compartment, IntermediatePressure interPressure)
            {
                // Any exception in the steps below stops the remaining steps; nodes already
                // recorded on the load set are left in place.
                try
                {
                    // Parent node that gathers x0, y0, z0 and the Max V(j) subtree; it is itself
                    // attached to the load set's node only at the very end.
                    TreeComponent componentReferencePoint = Singletons.StaticHolder16.Call("Reference point coordinates x0, y0 and z0", "1-4-6/1.3.1", "");

                    // x0 is a value read from the shared context and added to the compartment's X;
                    // for example, a compartment X of 100.0 and a context value of 2.5 give x0 =
                    // 102.5. y0 and z0 are taken from the compartment without such an offset.
                    double x0 = Singletons.InstanceHolder0205.ReadValue(Singletons.SingletonHolder081.Invoke(Singletons.ContextProvider.Call()));
                    var corX0 = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder1296.Invoke(Singletons.Dolmen.Invoke(compartment))) + x0, "X coordinate of the reference point, x0", "m");
                    Singletons.SingletonHolder1075.Record(componentReferencePoint, corX0, "1-4-6/1.3.1", "");
                    var corY0 = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.SharedValueHolder014.Invoke(Singletons.Dolmen.Invoke(compartment))), "Y coordinate of the reference point, y0", "m");
                    Singletons.SingletonHolder1075.Record(componentReferencePoint, corY0, "1-4-6/1.3.1", "");
                    var corZ0 = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.SingletonHolder096.GetZCoordinate(Singletons.Dolmen.Invoke(compartment))), "Z coordinate of the reference point, z0", "m");
                    Singletons.SingletonHolder1075.Record(componentReferencePoint, corZ0, "1-4-6/1.3.1", "");


                    // Only for a bulk carrier with test head from panel boundary: records the load
                    // calculation point coordinates, the effective reference height and sea water
                    // density on the load set's node.
                    if(Singletons.SingletonHolder0504.Invoke(Singletons.SingletonHolder0415.Invoke(loadSet)) == InternalDynamicPressureType.InBulkCarrierWithTestHeadFromPanelBoundary)
                    {
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder1296.Invoke(Singletons.InstanceHolder079.Invoke(interPressure))), "x- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.SharedValueHolder014.Invoke(Singletons.InstanceHolder079.Invoke(interPressure))), "y- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.SingletonHolder096.GetZCoordinate(Singletons.InstanceHolder079.Invoke(interPressure))), "z- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        // The effective reference Z is the lower of the value read from this
                        // object and z0; for example, 12.0 and 15.0 give Zofd = 12.0.
                        DataAttribute<double> zValueOfReferncePoint = Singletons.SharedHolder031.Format(Math.Min(Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder0636.Call(this)), Singletons.InstanceHolder0205.ReadValue(corZ0)), "Z - cordinate of the effective reference point , Zofd", "m");
                        Singletons.SingletonHolder1075.Record(zValueOfReferncePoint, Singletons.InstanceHolder0636.Call(this), "1-4-6/1.4.1", "");
                        Singletons.SingletonHolder1075.Record(zValueOfReferncePoint, corZ0, "1-4-6/1.4.1", "");
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), zValueOfReferncePoint, "1-4-6/1.5.1", "");
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SharedHolder031.Format(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, "Density of sea water , rho", "t/m3"), "1-1-4/Table 1", "");
                    }

                    // Default rule reference for the next two load set values; it switches when
                    // the pressure type is the open air pipe test head case or the load set id is
                    // Testing1 or Testing2.
                    string referenceText = "1-4-6/1.3.1";

                    // This test reads the pressure type through different accessors from the bulk
                    // carrier tests above and below.
                    if(Singletons.InstanceHolder0147.Invoke(Singletons.InstanceHolder1022.Invoke(loadSet)) == InternalDynamicPressureType.InTankWithTestHeadFromOpenAirPipe ||
                        Singletons.Holder134.Invoke(Singletons.LoadSetIdAccessor.Invoke(loadSet)) == EnumLoadSetId.Testing1 ||
                        Singletons.Holder134.Invoke(Singletons.LoadSetIdAccessor.Invoke(loadSet)) == EnumLoadSetId.Testing2)
                    {
                        referenceText = "1-4-6/1.5.1 ";
                    }
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SingletonHolder0775.Invoke(loadSet), referenceText, "");
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.InstanceHolder1286.Invoke(loadSet), referenceText, "");
                    // The heading correction factor comes from the hull girder loads' beta and is
                    // recorded as dimensionless.
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(hullGirderLoads.beta), "Heading correction factor, f_beta", "-"), "1-4-4/Symbols", "");
                    // This if has no braces, so only the single Record call on the next line
                    // depends on the bulk carrier type.
                    if(Singletons.SingletonHolder0504.Invoke(Singletons.SingletonHolder0415.Invoke(loadSet)) == InternalDynamicPressureType.InBulkCarrier)
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.Holder045.Invoke(loadSet), "1-4-6/Symbols", "");
                    // ax and ay both use the Z of the compartment's centre of gravity, while az
                    // below is built from its X and Y.
                    var ax = LongAccTree_ax(acceleration, Singletons.SingletonHolder096.GetZCoordinate(Singletons.InstanceHolder012.Invoke(compartment)));
                    var ay = TransAccTree_ay(acceleration, Singletons.SingletonHolder096.GetZCoordinate(Singletons.InstanceHolder012.Invoke(compartment)));
                    var az = LongitudinalAccelerationTree_az(acceleration, Singletons.InstanceHolder1296.Invoke(Singletons.InstanceHolder012.Invoke(compartment)), Singletons.SharedValueHolder014.Invoke(Singletons.InstanceHolder012.Invoke(compartment)));
                    // The structure type is built from the intermediate pressure and passed, with
                    // the acceleration, load set and compartment, to the next call.
                    var tStructureType = CreateIStructureTyp(interPressure);

                    // Runs after ax, ay and az have been read, so those trees hold the
                    // acceleration values as they were before this call.
                    Singletons.InstanceHolder0295.Invoke(acceleration, tStructureType, loadSet, compartment);

                    // The same ax, ay and az objects are recorded here and again under every V(j)
                    // point in the loop below.
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), ax, "1-4-3/ 3.2.2", "");
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), ay, "1-4-3/ 3.2.3", "");
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), az, "1-4-3/ 3.2.4", "");
                    // Again unbraced: only the next Record call is limited to the bulk carrier
                    // type.
                    if(Singletons.SingletonHolder0504.Invoke(Singletons.SingletonHolder0415.Invoke(loadSet)) == InternalDynamicPressureType.InBulkCarrier)
                    Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), Singletons.SingletonHolder1445.Invoke(compartment), "1-4-6/Symbols", "");
                        
                    // The Max V(j) node is attached to the reference point node before the loop,
                    // and each V(j) point is then recorded under it.
                    var vjMax = Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder0795.Invoke(loadSet)), "Max V(j)", "-");
                    Singletons.SingletonHolder1075.Record(componentReferencePoint, vjMax, "1-4-6/1.3.1", "");
                    vjMax.Num2Str(null);
                    // Point numbering starts at 1 and rises by one per point, giving labels "V(j)
                    // for point 1", "V(j) for point 2" and so on; an empty point list leaves Max
                    // V(j) with no children.
                    var i = 1;
            foreach (VjPoint vjPoint in Singletons.SingletonHolder1412.Invoke(loadSet))
                    {
                double vj = Singletons.InstanceHolder0205.ReadValue(Singletons.InstanceHolder1188.Invoke(vjPoint));
                        // The post-increment uses the current i for this label, then advances it
                        // for the next point.
                        var vjComponent = Singletons.SharedHolder031.Format(vj, "V(j) for point " + i++.ToString(), "-");
                        Singletons.SingletonHolder1075.Record(vjComponent, ax, "1-4-3/ 3.2.2", "");
                        Singletons.SingletonHolder1075.Record(vjComponent, ay, "1-4-3/ 3.2.3", "");
                        Singletons.SingletonHolder1075.Record(vjComponent, az, "1-4-3/ 3.2.4", "");
                        // The point's own Xj, Yj and Zj on the tank's upper boundary are recorded
                        // beside the three accelerations, so each V(j) node lists its inputs.
                        Singletons.SingletonHolder1075.Record(vjComponent, Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(vjPoint.Xj), "X coordinate of the point j on the upper boundary of the tank, Xj", "m"), "1-4-6/1.3.1", "");
                        Singletons.SingletonHolder1075.Record(vjComponent, Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(vjPoint.Yj), "Y coordinate of the point j on the upper boundary of the tank, Yj", "m"), "1-4-6/1.3.1", "");
                        Singletons.SingletonHolder1075.Record(vjComponent, Singletons.SharedHolder031.Format(Singletons.InstanceHolder0205.ReadValue(vjPoint.Zj), "Z coordinate of the point j on the upper boundary of the tank, Zj", "m"), "1-4-6/1.3.1", "");
                        // Each finished point node is placed under Max V(j).
                        Singletons.SingletonHolder1075.Record(vjMax, vjComponent, "1-4-6/1.3.1", "");
                    }
                        // The reference point subtree, now holding x0, y0, z0 and Max V(j), is
                        // attached to the load set's node last.
                        Singletons.SingletonHolder1075.Record(Singletons.StaticHolder97.Invoke(loadSet), componentReferencePoint, "1-4-6/1.3.1", "");
                }
                catch (Exception ex)
                {
                    // Reported with high priority and not rethrown, so the caller continues even
                    // if the tree is incomplete.
                    Singletons.SingletonHolder0675.Call("EPP - Pld Tree formation error", ex, EnumCategory.Error, EnumPriority.High);
                }
            }
            #endregion;
        }
    }
}
