/*
 * Builds one tank entry for a compartment and adds it to the detection collection of a model. The
 * model's start and end come from the FEDataModel. The compartment's start and end are written to
 * the tank's start, end and centre attributes, and are then checked against the model's bounds.
 * Compartments wholly outside the model have those attributes cleared. Compartments that overhang
 * an end are clipped to the model bound, and the centre is recomputed from the clipped values. The
 * compartment tank type then overrides some flags before the tank is stored by append or by
 * insert.
 */
using System;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        /// <summary>
        /// An iIndex of -1 appends the tank to the collection; any other value is passed to Insert
        /// as the position.
        /// </summary>
        public static void AddTankDetection(int iModelID, int iCompID, int iIndex = -1)
        {
            TankDetectionModel tankDetection = ServiceLocator.InstanceHolder1012.Execute();
            FEDataModel feModel = ServiceLocator.InstanceHolder0795.Execute(iModelID);
            // With no FEDataModel, both model bounds are 0, so the range checks below compare the
            // compartment against the point 0.
            float modelStart = feModel != null ? ServiceLocator.SingletonHolder101.Invoke(ServiceLocator.BrookMarker.Invoke(feModel)) : 0f;
            float modelEnd = feModel != null ? ServiceLocator.SingletonHolder101.Invoke(ServiceLocator.SingletonHolder0482.Invoke(feModel)) : 0f;

            TankDefinition tank = ServiceLocator.SingletonHolder0662.Execute();
            ServiceLocator.InstanceHolder0575.Invoke(ServiceLocator.Sentinel0592.Invoke(tank), iModelID);
            ServiceLocator.BluffHolder.Invoke(tank, ServiceLocator.SingletonHolder150.Execute(iCompID));

            var compartment = ServiceLocator.QuayHolder.Invoke(tank);
            var compEnd = ServiceLocator.InstanceHolder0415.Invoke(ServiceLocator.InstanceHolder133.Invoke(compartment));
            var compStart = ServiceLocator.InstanceHolder0415.Invoke(ServiceLocator.InstanceHolder111.Invoke(compartment));

            var centreAttribute = ServiceLocator.SingletonHolder046.Invoke(tank);
            var startAttribute = ServiceLocator.InstanceHolder1303.Invoke(tank);
            var endAttribute = ServiceLocator.SlateMarker.Invoke(tank);

            // The centre is the midpoint of the compartment, e.g. compStart 10 and compEnd 30 give
            // 20.
            ServiceLocator.CairnHolder.Invoke(centreAttribute, new double?((compEnd + compStart) / 2d));
            // This is called with false before the setup below and with true again after the group
            // assignment; the calls between them run in that window.
            ServiceLocator.InstanceHolder0923.Invoke(tank, false);
            ServiceLocator.Sentinel0582.Invoke(tank, false);
            ServiceLocator.CairnHolder.Invoke(startAttribute, new double?(compStart));
            ServiceLocator.CairnHolder.Invoke(endAttribute, new double?(compEnd));

            var searchGroups = ServiceLocator.SingletonHolder145.Invoke(tankDetection)[iModelID];
            // First throws InvalidOperationException when no group's text equals "Water Tight
            // Elements" exactly.
            ServiceLocator.InstanceHolder0292.Invoke(tank, searchGroups
                .Where(group => ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder1453.Invoke(group)) == "Water Tight Elements")
                .First());
            ServiceLocator.InstanceHolder1304.Invoke(ServiceLocator.InstanceHolder0252.Invoke(tank),
                new int?(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.EmberDynamo.Invoke(ServiceLocator.SingletonHolder100.Invoke(tank)))));
            ServiceLocator.SingletonHolder0802.Invoke(ServiceLocator.JadeDynamo.Invoke(tank), "Water Tight Elements");
            ServiceLocator.InstanceHolder0923.Invoke(tank, true);

            // The compartment lies entirely before the model start or entirely after the model
            // end, e.g. model 0..50 and compartment 60..80; all three attributes are set to null
            // here.
            if ((compEnd < modelStart && compStart < modelStart) || (compStart > modelEnd && compEnd > modelEnd))
            {
                ServiceLocator.AmberMast.Invoke(tank, false);
                ServiceLocator.BasinHolder.Invoke(tank, false);
                ServiceLocator.InstanceHolder0515.Invoke(tank, false);
                ServiceLocator.SingletonHolder1112.Invoke(tank, true);
                ServiceLocator.BriskBeacon.Invoke(tank, false);
                ServiceLocator.CairnHolder.Invoke(startAttribute, (double?)null);
                ServiceLocator.CairnHolder.Invoke(endAttribute, (double?)null);
                ServiceLocator.CairnHolder.Invoke(centreAttribute, (double?)null);
            }
            else if (compStart < modelStart && modelStart < compEnd && compEnd < modelEnd)
            {
                // The difference is scaled by 1000, so only overhangs above 0.01 units are
                // clipped. With modelStart 5.0 and compStart 4.995 the value is 5, and nothing in
                // this branch runs, including the flag call.
                double overhang = Math.Abs(modelStart - compStart) * 1000d;
                if (overhang > 10d)
                {
                    ServiceLocator.SingletonHolder1112.Invoke(tank, true);
                    ServiceLocator.CairnHolder.Invoke(startAttribute, new double?(modelStart));
                    // The stored start is read back, so the centre uses the clipped start and the
                    // unchanged compartment end; a null read makes the centre null.
                    double? start = ServiceLocator.InstanceHolder0973.Invoke(startAttribute);
                    double? end = ServiceLocator.InstanceHolder0973.Invoke(endAttribute);
                    ServiceLocator.CairnHolder.Invoke(centreAttribute, (start + end) / 2d);
                }
            }
            else if (compEnd > modelEnd && compStart < modelEnd && compStart > modelStart)
            {
                double overhang = Math.Abs(modelEnd - compEnd) * 1000d;
                if (overhang > 10d)
                {
                    ServiceLocator.SingletonHolder1112.Invoke(tank, true);
                    ServiceLocator.CairnHolder.Invoke(endAttribute, new double?(modelEnd));
                    double? start = ServiceLocator.InstanceHolder0973.Invoke(startAttribute);
                    double? end = ServiceLocator.InstanceHolder0973.Invoke(endAttribute);
                    ServiceLocator.CairnHolder.Invoke(centreAttribute, (start + end) / 2d);
                }
            }
            else if (compStart < modelStart && compEnd > modelEnd)
            {
                // Spanning the whole model clips both ends, and the centre is the midpoint of the
                // clipped extent.
                ServiceLocator.CairnHolder.Invoke(startAttribute, new double?(modelStart));
                ServiceLocator.CairnHolder.Invoke(endAttribute, new double?(modelEnd));
                ServiceLocator.CairnHolder.Invoke(centreAttribute, new double?((modelEnd + modelStart) / 2d));
                ServiceLocator.SingletonHolder1112.Invoke(tank, true);
            }
            else
            {
                // This is reached for a compartment inside the model and for the boundary ties not
                // caught above.
                ServiceLocator.SingletonHolder1112.Invoke(tank, false);
            }

            var tankType = ServiceLocator.InstanceHolder024.Invoke(ServiceLocator.SingletonHolder053.Invoke(compartment));
            // A Void compartment gets false here, whichever range branch ran before.
            if (tankType == CompartmentTankType.Void)
            {
                ServiceLocator.SingletonHolder1112.Invoke(tank, false);
            }

            ServiceLocator.InstanceHolder0582.Invoke(ServiceLocator.InstanceHolder1332.Invoke(tank), new int?(1));
            ServiceLocator.InstanceHolder016.Invoke(tank, true);

            // The tank type is read again here; Cargo gets false with UserDefined, and every other
            // type gets true with Calculated.
            if (ServiceLocator.InstanceHolder024.Invoke(ServiceLocator.SingletonHolder053.Invoke(compartment)) == CompartmentTankType.Cargo)
            {
                ServiceLocator.SingletonHolder1392.Invoke(tank, false);
                ServiceLocator.Sentinel0782.Invoke(ServiceLocator.InstanceHolder1332.Invoke(tank), EnumInputType.UserDefined);
            }
            else
            {
                ServiceLocator.SingletonHolder1392.Invoke(tank, true);
                ServiceLocator.Sentinel0782.Invoke(ServiceLocator.InstanceHolder1332.Invoke(tank), EnumInputType.Calculated);
            }

            // This runs after every attribute and flag is set, and before the tank is placed in
            // the collection.
            ServiceLocator.InstanceHolder0943.Execute(tank);

            if (iIndex == -1)
            {
                ServiceLocator.Sentinel097.Invoke(tankDetection).Add(tank);
                return;
            }
            ServiceLocator.Sentinel097.Invoke(tankDetection).Insert(iIndex, tank);
        }
    }
}
