/*
 * Registers this module's data services in the Unity container after the base module's own setup;
 * every registration is named, so callers must resolve by these names.
 */
using System.ComponentModel;
using System.Data.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;


namespace Csrs.DataModelModule
{
    public class DataModelModule : BaseModule
    {
        public override void Initialize()
        {
          base.Initialize();
          Container.RegisterType<ModelManager>("ModelManager", new ContainerControlledLifetimeManager());

          // No lifetime manager is given here, so each resolve through IDataQueryAPI builds a new
          // ModelManager.
          Container.RegisterType<IDataQueryAPI, ModelManager>("DataQueryAPI");

          // An empty InjectionConstructor makes Unity use the parameterless constructor.
          Container.RegisterType<ISqliteDbManager, SqliteDBManager>("SqliteDBManager", new ContainerControlledLifetimeManager(), new InjectionConstructor());
          Container.RegisterType<ISqliteDbResourceManager, SqliteDBManager>("SqliteDBResourceManager", new ContainerControlledLifetimeManager(), new InjectionConstructor());
          Container.RegisterType<IConversionManager, ConversionManager>("ConversionManager", new ContainerControlledLifetimeManager(), new InjectionConstructor());
    }
  }
}
