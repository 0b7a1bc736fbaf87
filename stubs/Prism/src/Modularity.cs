// Stand-in for Prism 4 Microsoft.Practices.Prism.Modularity: module catalog (incl. the App.config <modules> section) and module manager.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Logging;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module: Initialize registers its types and views.</summary>
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    /// <summary>
    /// Prism's enum also has LoadingTypes and ReadyForInitialization between NotStarted and
    /// Initializing, so Initializing and Initialized have different numeric values here.
    /// </summary>
    public enum ModuleState
    {
        NotStarted,
        Initializing,
        Initialized
    }

    /// <summary>What the catalog knows about one module.</summary>
    public class ModuleInfo
    {
        public ModuleInfo()
        {
            DependsOn = new Collection<string>();
        }

        public ModuleInfo(string name, string type, params string[] dependsOn)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>(dependsOn.ToList());
        }

        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the module class.</summary>
        public string ModuleType { get; set; }

        /// <summary>Path of the assembly file the module lives in, if it is not loaded by name.</summary>
        public string Ref { get; set; }

        public Collection<string> DependsOn { get; set; }

        public InitializationMode InitializationMode { get; set; }

        public ModuleState State { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void Initialize();

        void AddModule(ModuleInfo moduleInfo);

        /// <summary>The modules the given module depends on.</summary>
        IEnumerable<ModuleInfo> GetDependentModules(ModuleInfo moduleInfo);

        /// <summary>The given modules plus all they depend on, dependencies first.</summary>
        IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> items = new List<ModuleInfo>();
        private bool isLoaded;

        public IEnumerable<ModuleInfo> Modules
        {
            get { return items; }
        }

        public virtual void Initialize()
        {
            if (!isLoaded)
            {
                Load();
                isLoaded = true;
            }
            ValidateDependencies();
        }

        public virtual void AddModule(ModuleInfo moduleInfo)
        {
            // A duplicate name throws here at once. Prism's AddModule accepts it, and its catalog
            // throws DuplicateModuleException later, while Initialize validates.
            if (items.Any(m => m.ModuleName == moduleInfo.ModuleName))
                throw new DuplicateModuleException(moduleInfo.ModuleName, "A module with name " + moduleInfo.ModuleName + " has already been added.");
            items.Add(moduleInfo);
        }

        public virtual IEnumerable<ModuleInfo> GetDependentModules(ModuleInfo moduleInfo)
        {
            return moduleInfo.DependsOn.Select(name =>
            {
                var found = items.FirstOrDefault(m => m.ModuleName == name);
                if (found == null)
                    throw new ModularityException(moduleInfo.ModuleName, "Module " + moduleInfo.ModuleName + " depends on the unknown module " + name + ".");
                return found;
            }).ToList();
        }

        public virtual IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules)
        {
            var ordered = new List<ModuleInfo>();
            var visiting = new HashSet<ModuleInfo>();
            foreach (var module in modules)
                AddWithDependencies(module, ordered, visiting);
            return ordered;
        }

        /// <summary>Fills the catalog; the base catalog is filled by AddModule only.</summary>
        protected virtual void Load()
        {
        }

        private void ValidateDependencies()
        {
            // This checks only for unknown dependency names and for cycles. Prism's catalog also
            // rejects a WhenAvailable module that depends on an OnDemand module; such a catalog
            // passes here.
            CompleteListWithDependencies(items);
        }

        private void AddWithDependencies(ModuleInfo module, List<ModuleInfo> ordered, HashSet<ModuleInfo> visiting)
        {
            if (ordered.Contains(module)) return;
            // A cycle throws a plain ModularityException here. Prism throws its subclass
            // CyclicDependencyFoundException, so a catch of that type would not see this one.
            if (!visiting.Add(module))
                throw new ModularityException(module.ModuleName, "At least one cyclic dependency has been found in the module catalog.");
            foreach (var dependency in GetDependentModules(module))
                AddWithDependencies(dependency, ordered, visiting);
            ordered.Add(module);
        }
    }

    /// <summary>Catalog read from the &lt;modules&gt; section of the application configuration file.</summary>
    public class ConfigurationModuleCatalog : ModuleCatalog
    {
        public ConfigurationModuleCatalog()
        {
            SectionName = "modules";
        }

        /// <summary>Name of the configuration section (default "modules").</summary>
        public string SectionName { get; set; }

        protected override void Load()
        {
            var section = ConfigurationManager.GetSection(SectionName) as ModulesConfigurationSection;
            if (section == null) return;

            foreach (ModuleConfigurationElement element in section.Modules)
            {
                var dependencies = element.Dependencies.Cast<ModuleDependencyConfigurationElement>().Select(d => d.ModuleName).ToArray();
                // Ref is set to the plain file path joined to the application base directory.
                // Prism stores a file URI of the path, made absolute with Path.GetFullPath, which
                // resolves it against the current directory.
                var info = new ModuleInfo(element.ModuleName, element.ModuleType, dependencies)
                {
                    Ref = string.IsNullOrEmpty(element.AssemblyFile) ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, element.AssemblyFile),
                    InitializationMode = element.StartupLoaded ? InitializationMode.WhenAvailable : InitializationMode.OnDemand
                };
                AddModule(info);
            }
        }
    }

    /// <summary>
    /// The &lt;modules&gt; section: &lt;module assemblyFile="..." moduleType="Type, Assembly"
    /// moduleName="..." startupLoaded="true"&gt;&lt;dependencies&gt;&lt;dependency moduleName="..."/&gt;...
    /// </summary>
    public class ModulesConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true, IsKey = false)]
        public ModuleConfigurationElementCollection Modules
        {
            get { return (ModuleConfigurationElementCollection)base[""]; }
        }
    }

    [ConfigurationCollection(typeof(ModuleConfigurationElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "module")]
    public class ModuleConfigurationElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "module"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ModuleConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ModuleConfigurationElement)element).ModuleName;
        }
    }

    public class ModuleConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("assemblyFile", IsRequired = false)]
        public string AssemblyFile
        {
            get { return (string)base["assemblyFile"]; }
        }

        [ConfigurationProperty("moduleType", IsRequired = true)]
        public string ModuleType
        {
            get { return (string)base["moduleType"]; }
        }

        [ConfigurationProperty("moduleName", IsRequired = true, IsKey = true)]
        public string ModuleName
        {
            get { return (string)base["moduleName"]; }
        }

        [ConfigurationProperty("startupLoaded", IsRequired = false, DefaultValue = true)]
        public bool StartupLoaded
        {
            get { return (bool)base["startupLoaded"]; }
        }

        [ConfigurationProperty("dependencies", IsDefaultCollection = true, IsKey = false)]
        public ModuleDependencyCollection Dependencies
        {
            get { return (ModuleDependencyCollection)base["dependencies"]; }
        }
    }

    [ConfigurationCollection(typeof(ModuleDependencyConfigurationElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "dependency")]
    public class ModuleDependencyCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "dependency"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ModuleDependencyConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ModuleDependencyConfigurationElement)element).ModuleName;
        }
    }

    public class ModuleDependencyConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("moduleName", IsRequired = true, IsKey = true)]
        public string ModuleName
        {
            get { return (string)base["moduleName"]; }
        }
    }

    /// <summary>Loads and initializes the modules of the catalog.</summary>
    public interface IModuleManager
    {
        /// <summary>Initializes every module marked WhenAvailable.</summary>
        void Run();

        /// <summary>Initializes the named module (and what it depends on) if not done yet.</summary>
        void LoadModule(string moduleName);
    }

    public interface IModuleInitializer
    {
        void Initialize(ModuleInfo moduleInfo);
    }

    /// <summary>Creates a module through the service locator and calls its Initialize.</summary>
    public class ModuleInitializer : IModuleInitializer
    {
        private readonly CommonServiceLocator.IServiceLocator serviceLocator;
        private readonly ILoggerFacade logger;

        public ModuleInitializer(CommonServiceLocator.IServiceLocator serviceLocator, ILoggerFacade logger)
        {
            this.serviceLocator = serviceLocator;
            this.logger = logger;
        }

        public void Initialize(ModuleInfo moduleInfo)
        {
            try
            {
                Type moduleType = ResolveType(moduleInfo);
                var module = (IModule)serviceLocator.GetInstance(moduleType);
                module.Initialize();
            }
            catch (ModuleInitializeException)
            {
                throw;
            }
            catch (Exception e)
            {
                var wrapped = new ModuleInitializeException(moduleInfo.ModuleName, "An exception occurred while initializing module '" + moduleInfo.ModuleName + "': " + e.Message, e);
                logger.Log(wrapped.ToString(), Category.Exception, Priority.High);
                throw wrapped;
            }
        }

        private static Type ResolveType(ModuleInfo moduleInfo)
        {
            Type type = Type.GetType(moduleInfo.ModuleType);
            // Here the initializer loads the Ref assembly itself and looks up the type name
            // without its assembly part. In Prism a separate module type loader brings the
            // assembly in before the initializer runs, and the initializer only calls
            // Type.GetType.
            if (type == null && moduleInfo.Ref != null)
            {
                var assembly = Assembly.LoadFrom(moduleInfo.Ref);
                string typeName = moduleInfo.ModuleType.Split(',')[0].Trim();
                type = assembly.GetType(typeName);
            }
            if (type == null)
                throw new ModuleInitializeException(moduleInfo.ModuleName, "Unable to retrieve the module type " + moduleInfo.ModuleType + " of module '" + moduleInfo.ModuleName + "'.", null);
            return type;
        }
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer moduleInitializer;
        private readonly IModuleCatalog moduleCatalog;
        private readonly ILoggerFacade logger;

        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog, ILoggerFacade loggerFacade)
        {
            this.moduleInitializer = moduleInitializer;
            this.moduleCatalog = moduleCatalog;
            logger = loggerFacade;
        }

        public void Run()
        {
            moduleCatalog.Initialize();
            LoadModules(moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable));
        }

        public void LoadModule(string moduleName)
        {
            var module = moduleCatalog.Modules.Where(m => m.ModuleName == moduleName).ToList();
            if (module.Count != 1)
                throw new ModuleNotFoundException(moduleName, "Module " + moduleName + " was not found in the catalog.");
            LoadModules(module);
        }

        private void LoadModules(IEnumerable<ModuleInfo> modules)
        {
            foreach (var module in moduleCatalog.CompleteListWithDependencies(modules))
            {
                if (module.State != ModuleState.NotStarted) continue;
                module.State = ModuleState.Initializing;
                logger.Log("Initializing module " + module.ModuleName, Category.Debug, Priority.Low);
                moduleInitializer.Initialize(module);
                module.State = ModuleState.Initialized;
            }
        }
    }

    /// <summary>Base of the module errors.</summary>
    public class ModularityException : Exception
    {
        public ModularityException(string moduleName, string message)
            : this(moduleName, message, null)
        {
        }

        public ModularityException(string moduleName, string message, Exception innerException)
            : base(message, innerException)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; set; }
    }

    public class ModuleInitializeException : ModularityException
    {
        public ModuleInitializeException(string moduleName, string message, Exception innerException)
            : base(moduleName, message, innerException)
        {
        }
    }

    public class ModuleNotFoundException : ModularityException
    {
        public ModuleNotFoundException(string moduleName, string message)
            : base(moduleName, message)
        {
        }
    }

    public class DuplicateModuleException : ModularityException
    {
        public DuplicateModuleException(string moduleName, string message)
            : base(moduleName, message)
        {
        }
    }
}
