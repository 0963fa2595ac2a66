#region Using Directives

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CALRIBEX.LANVARO.Cache;
using CALRIBEX.LANVARO.Config;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Module;
using CALRIBEX.LANVARO.ProcessManagement;
using CALRIBEX.LANVARO.Security;

#endregion Using Directives

namespace CALRIBEX.LANVARO
{
    /// <summary>
    /// The running application: its root folder, configuration and variables, the mapping that
    /// the modules and model assemblies build, and the cache of the current request or process
    /// run. Start creates it and makes it the current one.
    /// </summary>
    public class Application
    {
        private static readonly AsyncLocal<ICacheAccessor> _cache = new AsyncLocal<ICacheAccessor>();
        private static readonly AsyncLocal<string> _remoteHost = new AsyncLocal<string>();
        private readonly string _rootUrl;
        private IEncryptor _encryptor;

        public Application(string applicationRootDirectory)
            : this(applicationRootDirectory, "/")
        {
        }

        public Application(string applicationRootDirectory, string rootUrl)
        {
            ApplicationRootDirectory = System.IO.Path.GetFullPath(applicationRootDirectory);
            _rootUrl = rootUrl;
        }

        public static Application Current { get; private set; }

        public string ApplicationRootDirectory { get; private set; }

        public ApplicationConfiguration Configuration { get; private set; }

        /// <summary>
        /// Settings that change at run time, kept in Config/variables.config.
        /// </summary>
        public LANVAROVariableConfiguration Variables { get; private set; }

        public ApplicationMappingConfiguration Mapping { get; private set; }

        /// <summary>
        /// Runs the scheduled processes that the mapping holds.
        /// </summary>
        public ProcessManager ProcessManager { get; private set; }

        /// <summary>
        /// The signed-in user of the current request or process run.
        /// </summary>
        public UserContext User
        {
            get { return UserContext.Current; }
        }

        /// <summary>
        /// The cache of the current request or process run; BeginScope starts a new one.
        /// </summary>
        public ICacheAccessor Cache
        {
            get
            {
                if (_cache.Value == null)
                {
                    _cache.Value = new InstanceCacheProvider();
                }
                return _cache.Value;
            }
        }

        /// <summary>
        /// Starts an empty cache, and so a new unit of work and an anonymous user, for the
        /// request or process run that follows on this flow of execution.
        /// </summary>
        public void BeginScope(string remoteHost)
        {
            _cache.Value = new InstanceCacheProvider();
            _remoteHost.Value = remoteHost;
        }

        /// <summary>
        /// The address of the client of the current request.
        /// </summary>
        public string RemoteHost
        {
            get { return _remoteHost.Value; }
        }

        /// <summary>
        /// Encrypts with the key that ConfigurationChecker keeps in the security settings, so what
        /// one run encrypts the next can decrypt.
        /// </summary>
        public IEncryptor Encryptor
        {
            get
            {
                if (_encryptor == null)
                {
                    _encryptor = new Encryptor(Base65Encoding.Encode(Configuration.Security.PrivateKey));
                }
                return _encryptor;
            }
        }

        public DateTime LocalDateTime
        {
            get { return Configuration.Environment.GetLocalDateTime(); }
        }

        /// <summary>
        /// Creates the application for the root folder and makes it current: loads the
        /// configuration and variables, applies the core module, the configured modules and the
        /// model assemblies, builds and validates the model, runs the initializers and starts the
        /// scheduled processes.
        /// </summary>
        public static Application Start(string applicationRootDirectory)
        {
            var application = new Application(applicationRootDirectory);
            Current = application;
            // Dynamic LINQ reads "parent" and "root" as keywords in any case; matching case keeps
            // a model property named Parent readable, and "it" a keyword.
            System.Linq.Dynamic.Core.ParsingConfig.Default.IsCaseSensitive = true;
            application.Configuration = Config.Configuration.Load<ApplicationConfiguration>();
            application.Variables = Config.Configuration.Load<LANVAROVariableConfiguration>();

            var mapping = new ApplicationMappingConfiguration();
            application.Mapping = mapping;
            Resources.ResourceManager.Reload();
            mapping.Application.RegisterInitializer<ConfigurationChecker>();
            mapping.Application.RegisterInitializer<MappingStoreInitializer>();
            mapping.Application.RegisterInitializer<BootScriptInitializer>();

            mapping.Modules.Register(new CoreModule(), mapping);
            foreach (var item in application.Configuration.Module.Modules)
            {
                mapping.Modules.Register(CreateModule(item.Type), mapping);
            }

            var modelAssemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(i => i.IsDefined<Config.Attribute.ModelAssemblyAttribute>() || i.IsDefined<Model.Attribute.ModelAssemblyAttribute>())
                .OrderBy(i => i, Sorter.AssemblySorter.Default)
                .ToList();
            foreach (var assembly in modelAssemblies)
            {
                mapping.Assembly.RegisterModelAssembly(assembly);
                foreach (var attribute in assembly.GetCustomAttributes<RequiredModuleAttribute>(false))
                {
                    mapping.Modules.Register(CreateModule(attribute.Type), mapping);
                }
                foreach (var attribute in assembly.GetCustomAttributes<ApplicationMappingAttribute>(false))
                {
                    attribute.Apply(assembly, mapping);
                }
            }

            mapping.Model.Sort();
            if (application.Configuration.MappingStore.ModelValidationEnabled)
            {
                MappingStore.Validate();
            }

            foreach (var type in mapping.Application.Initializers)
            {
                ((IApplicationInitializer)Activator.CreateInstance(type)).Initialize();
            }

            application.ProcessManager = new ProcessManager(application, mapping.Application.Processes);
            application.ProcessManager.Start(TimeSpan.FromMinutes(1));
            return application;
        }

        private static IModule CreateModule(Type type)
        {
            var module = type == null ? null : Activator.CreateInstance(type) as IModule;
            if (module == null)
            {
                throw new NotAModuleException(type);
            }
            return module;
        }

        /// <summary>
        /// Writes the variables back to their file.
        /// </summary>
        public void SaveConfig()
        {
            Config.Configuration.Save(Variables);
        }

        /// <summary>
        /// Applies the culture of the environment settings to the current thread; without one,
        /// the invariant culture.
        /// </summary>
        public void SetCulture()
        {
            var name = Configuration.Environment.Culture;
            var culture = string.IsNullOrEmpty(name) ? CultureInfo.InvariantCulture : new CultureInfo(name);
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }

        /// <summary>
        /// The folder of the given name under the root folder. An existing folder whose name
        /// differs only in case is taken, so "Templates" and "templates" are one folder.
        /// </summary>
        public DirectoryInfo ResolveDirectory(string name)
        {
            var root = new DirectoryInfo(ApplicationRootDirectory);
            var existing = root.Exists ? root.GetDirectories().FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)) : null;
            return existing ?? new DirectoryInfo(System.IO.Path.Combine(ApplicationRootDirectory, name));
        }

        /// <summary>
        /// The full path of a file in one of the application's folders.
        /// </summary>
        public string ResolveLocation(string folder, string file)
        {
            return System.IO.Path.Combine(ResolveDirectory(folder).FullName, file);
        }

        /// <summary>
        /// The URL the application is served under.
        /// </summary>
        public string ResolveUrl()
        {
            return _rootUrl;
        }

        /// <summary>
        /// The applied module of the given type; with required, a missing module throws.
        /// </summary>
        public T ResolveModule<T>(bool required = false)
        {
            var module = Mapping.Modules.Resolve<T>();
            if (module == null && required)
            {
                throw new ModuleNotFoundException(string.Format("Module {0} is not registered", typeof(T).FullName));
            }
            return module;
        }
    }
}
