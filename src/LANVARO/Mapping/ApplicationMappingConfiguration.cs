#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Module;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Everything the modules and the model assemblies register: the application's packages and
    /// processes, the model, security, the APIs, the user interface items, the applied modules
    /// and the model assemblies.
    /// </summary>
    public class ApplicationMappingConfiguration
    {
        public ApplicationMappingConfiguration()
        {
            Application = new ApplicationMapping();
            Model = new ModelMapping();
            Security = new SecurityMapping();
            API = new ApiMapping();
            UI = new UIMapping();
            Modules = new ModuleMapping();
            Assembly = new AssemblyMapping();
            MQL = new MQLMapping();
            Statistics = new StatisticsMapping();
        }

        public ApplicationMapping Application { get; private set; }

        public ModelMapping Model { get; private set; }

        public SecurityMapping Security { get; private set; }

        public ApiMapping API { get; private set; }

        public UIMapping UI { get; private set; }

        public ModuleMapping Modules { get; private set; }

        public AssemblyMapping Assembly { get; private set; }

        public MQLMapping MQL { get; private set; }

        public StatisticsMapping Statistics { get; private set; }
    }

    /// <summary>
    /// The modules applied to the application, in the order they were applied.
    /// </summary>
    public class ModuleMapping
    {
        private List<IModule> _modules = new List<IModule>();

        public IEnumerable<IModule> Modules
        {
            get { return _modules.AsReadOnly(); }
        }

        /// <summary>
        /// Applies the module to the mapping and records it; a module type applies once.
        /// </summary>
        public void Register(IModule module, ApplicationMappingConfiguration mapping)
        {
            if (!_modules.Any(i => i.GetType() == module.GetType()))
            {
                module.Apply(mapping);
                _modules.Add(module);
            }
        }

        public bool IsRegistered<T>()
        {
            return _modules.OfType<T>().Any();
        }

        public T Resolve<T>()
        {
            return _modules.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// The assemblies marked as model assemblies.
    /// </summary>
    public class AssemblyMapping
    {
        private List<Assembly> _modelAssemblies = new List<Assembly>();

        public IEnumerable<Assembly> ModelAssemblies
        {
            get { return _modelAssemblies.AsReadOnly(); }
        }

        public void RegisterModelAssembly(Assembly assembly)
        {
            if (!_modelAssemblies.Contains(assembly))
            {
                _modelAssemblies.Add(assembly);
            }
        }
    }

    /// <summary>
    /// The views, widgets, dashboard content providers and resource libraries that model
    /// assemblies offer to a user interface.
    /// </summary>
    public class UIMapping
    {
        private List<ViewConfigurationItem> _views = new List<ViewConfigurationItem>();
        private List<WidgetSetting> _widgets = new List<WidgetSetting>();
        private List<DashboardContentProviderConfiguration> _dashboardContentProviders = new List<DashboardContentProviderConfiguration>();
        private List<ResourceLibrary> _resourceLibraries = new List<ResourceLibrary>();

        /// <summary>
        /// The view's address is the url as an embedded resource of the assembly.
        /// </summary>
        public void RegisterView(Assembly assembly, Type serveType, ViewType type, string url)
        {
            _views.Add(new ViewConfigurationItem
            {
                Name = System.IO.Path.GetFileNameWithoutExtension(url),
                ResourceUrl = MappingStore.GetEmbeddedResourceUrl(assembly, url),
                ServeType = serveType,
                Type = type
            });
        }

        public void RegisterWidget(Assembly assembly, Type servedType, string url, string propertyContext)
        {
            _widgets.Add(new WidgetSetting(servedType, System.IO.Path.GetFileNameWithoutExtension(url), MappingStore.GetEmbeddedResourceUrl(assembly, url), propertyContext, false));
        }

        public void RegisterDashboardContentProvider(Type type, string[] profiles)
        {
            _dashboardContentProviders.Add(new DashboardContentProviderConfiguration((IDashboardContentProvider)Activator.CreateInstance(type), profiles));
        }

        public void RegisterResourceLibrary(Type type, string name)
        {
            _resourceLibraries.Add(new ResourceLibrary(name, type));
        }
    }
}
