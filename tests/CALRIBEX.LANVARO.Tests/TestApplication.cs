/*
 * Builds throwaway application root folders and starts applications from them. CreateRoot makes a
 * unique temp folder with a Config subfolder and, if given, its asf.config; Configuration wraps
 * XML sections in a configuration element; CreateExampleRoot copies the example's Config and
 * Templates into a new root. StartExample then adds the tests' modules, starts the application,
 * and gives it a fresh connection string for its store. The assembly attribute turns off parallel
 * test runs, because the facts share static state such as Application.Current and the listener's
 * call list.
 */
using System;
using System.IO;
using CALRIBEX.LANVARO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// Starts an application from a new root folder whose Config/asf.config the test writes.
    /// </summary>
    public static class TestApplication
    {
        /// <summary>
        /// Security section with a static password generator, the SHA1 validator, 60 for token
        /// expiry, a five-minute OTP, and two password rules: eight or more characters and at least
        /// one digit.
        /// </summary>
        public const string Security =
            "<security passwordGenerator=\"CALRIBEX.LANVARO.Security.Principal.StaticPasswordGenerator, CALRIBEX.LANVARO\" " +
            "passwordValidator=\"CALRIBEX.LANVARO.Security.Principal.SHA1PasswordValidator, CALRIBEX.LANVARO\" " +
            "tokenExpirationDuration=\"60\" otpExpiryInMinutes=\"5\">" +
            "<passwordRequirements><requirement name=\"Length\" regex=\".{8,}\" description=\"At least 8 characters\" errorDescription=\"Too short\" />" +
            "<requirement name=\"Digit\" regex=\"[0-9]\" description=\"A digit\" errorDescription=\"No digit\" /></passwordRequirements></security>";

        /// <summary>
        /// Entity store section naming the InMemoryAdapter type in the InMemoryStorage assembly.
        /// </summary>
        public const string EntityStore = "<entitystore type=\"InMemoryStorage.InMemoryAdapter, InMemoryStorage\" />";

        public static string CreateRoot(string configuration)
        {
            var root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lanvaro-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(System.IO.Path.Combine(root, "Config"));
            // A null configuration leaves Config empty; CreateExampleRoot fills it by copying
            // files.
            if (configuration != null)
            {
                File.WriteAllText(System.IO.Path.Combine(root, "Config", "asf.config"), configuration);
            }
            return root;
        }

        public static string Configuration(params string[] sections)
        {
            // Sections are joined with no separator; Configuration(Security, EntityStore) gives
            // one configuration element holding both.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + string.Join("", sections) + "</configuration>";
        }

        /// <summary>
        /// A copy of the example's folder (its configuration and templates) to start from.
        /// </summary>
        public static string CreateExampleRoot()
        {
            var example = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries' folder to the first ancestor that holds
            // example/Config.
            while (!Directory.Exists(System.IO.Path.Combine(example.FullName, "example", "Config")))
            {
                example = example.Parent;
            }
            var root = CreateRoot(null);
            foreach (var file in Directory.GetFiles(System.IO.Path.Combine(example.FullName, "example"), "*", SearchOption.AllDirectories))
            {
                var relative = System.IO.Path.GetRelativePath(System.IO.Path.Combine(example.FullName, "example"), file);
                // A plain prefix test, so any relative path that begins with "Config" or
                // "Templates" is copied with its folders.
                if (relative.StartsWith("Config") || relative.StartsWith("Templates"))
                {
                    var target = System.IO.Path.Combine(root, relative);
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }
            return root;
        }

        /// <summary>
        /// Starts the example, with the modules of the tests' given, and its store set up under a
        /// connection string of its own.
        /// </summary>
        public static Application StartExample(params string[] modules)
        {
            var root = CreateExampleRoot();
            AddModules(root, modules);
            var application = Application.Start(root);
            // A new Guid as the connection string gives each started application a store of its
            // own, which AdapterFactory.Implement sets up before the application is returned.
            application.Variables.ConnectionString = Guid.NewGuid().ToString();
            Adapter.AdapterFactory.Implement(application.Variables.ConnectionString);
            return application;
        }

        public static void AddModules(string root, params string[] modules)
        {
            var file = System.IO.Path.Combine(root, "Config", "asf.config");
            foreach (var module in modules)
            {
                // Inserts each module as an item just before the closing modules tag, typed in
                // this test assembly's namespace; if the file has no such tag, Replace leaves it
                // unchanged.
                File.WriteAllText(file, File.ReadAllText(file).Replace("</modules>", "  <item name=\"" + module + "\" type=\"CALRIBEX.LANVARO.Tests." + module + ", CALRIBEX.LANVARO.Tests\" />\n    </modules>"));
            }
        }

        public static Application Start(params string[] sections)
        {
            // Builds a root from the given sections and starts the application there, without the
            // example's files.
            return Application.Start(CreateRoot(Configuration(sections)));
        }
    }
}
