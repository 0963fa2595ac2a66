/*
 * Exercises the application model built from the example root: which modules and assemblies
 * startup registers, navigation by dotted path, content pointers that print as they parse, and
 * reading and writing values by path. It also covers validation issues raised by modules, labels
 * and sort order. Test modules are added to a fresh root by name and loaded at Application.Start.
 * The Crew and Astronaut entities form a many-to-many pair whose two sides must stay in step. Each
 * test starts an application before it uses the static MappingStore and EntityStore helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Model.Validator;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Sorter;
using Example;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// A module of the tests': it reports a model issue.
    /// </summary>
    public class FailingModule : Module.Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
        }

        public override void Validate(ModelValidationResult result)
        {
            // Adds one error-level issue on every validation, so starting with this module is
            // expected to throw a ModelValidationException that carries just that issue.
            result.AddModuleIssue(ModelValidationType.Error, GetType(), "always fails");
        }
    }

    /// <summary>
    /// A module of the tests': it puts projects first in the model.
    /// </summary>
    public class SortingModule : Module.Module
    {
        public class ProjectFirst : ModelSorter
        {
            protected override void Sort()
            {
                // The first call places Project and then ApiKey ahead of the other model types, as
                // SortersOrderTheModel checks. The second sets an order for Project's own
                // properties.
                SetOrder().ThenBy<Project>().ThenBy<ApiKey>();
                SetOrder<Project>().ThenBy(i => i.Tags).ThenBy(i => i.Name);
            }
        }

        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.Model.RegisterSorter<ProjectFirst>();
        }
    }

    public class SpecialProject : Project
    {
    }

    /// <summary>
    /// Crews and astronauts of the tests': each side lists the other, and a crew has a code that
    /// can only be set.
    /// </summary>
    public class Crew : Entity
    {
        /// <summary>
        /// Each side names the other through InverseRelatedProperty, so a value added through
        /// Members also shows up in Crews, as ValuesByPath checks.
        /// </summary>
        [PersistedCollection, InverseRelatedProperty("Crews")]
        public virtual ICollection<Astronaut> Members { get; set; }

        public virtual string Code { set { } }
    }

    public class Astronaut : Entity
    {
        [PersistedCollection, InverseRelatedProperty("Members")]
        public virtual IList<Crew> Crews { get; set; }
    }

    public class ModelTests
    {
        /// <summary>
        /// Copies a fresh example root, adds the named test module to it and starts it, so the
        /// module's Apply and Validate run inside Application.Start.
        /// </summary>
        private static Application StartExampleWith(string module)
        {
            var root = TestApplication.CreateExampleRoot();
            TestApplication.AddModules(root, module);
            return Application.Start(root);
        }

        [Fact]
        public void StartAppliesTheModulesAndAssemblies()
        {
            var root = TestApplication.CreateExampleRoot();
            var file = System.IO.Path.Combine(root, "Config", "asf.config");
            // Strips the whitespace between tags in the config, so startup must still find the
            // modules and the administrator in a compact file.
            File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), @">\s+<", "><"));
            var application = Application.Start(root);
            Assert.True(application.Mapping.Modules.IsRegistered<ExampleModule>());
            Assert.True(application.Mapping.Modules.IsRegistered<Module.AuditTrailModule>());
            Assert.Equal("admin@example.com", application.Configuration.Administrator.Email);
            Assert.True(application.Mapping.Modules.IsRegistered<Module.CoreModule>());
            Assert.Contains(typeof(Project).Assembly, application.Mapping.Assembly.ModelAssemblies);
            Assert.True(MappingStore.IsTypeLoaded<Project>());
            Assert.True(MappingStore.IsTypeLoaded<User>());
            Assert.Contains(application.Mapping.Model.GetModel(false), i => i.ContentType == typeof(Project));
        }

        [Fact]
        public void NavigateTheModelByPath()
        {
            Application.Start(TestApplication.CreateExampleRoot());
            Assert.Equal("Example.Project", MappingStore.GetPath(typeof(Project)).ToString());
            Assert.True(MappingStore.Exists("Example.Project.Owner.UserName"));
            // Budget is not a member of Project. Exists answers false here, while NavigateTo on a
            // missing path throws PathNotFoundException below.
            Assert.False(MappingStore.Exists("Example.Project.Budget"));
            Assert.Equal(typeof(Project), MappingStore.GetEntityType("Example.Project"));
            // The path is resolved one hop at a time from Project, so Parent.Owner.UserName ends
            // on the user's string property.
            Assert.Equal(typeof(string), MappingStore.GetPropertyType(typeof(Project), "Parent.Owner.UserName"));

            var entity = typeof(Entity).GetMapping();
            Assert.Contains(MappingStore.GetDerivedTypes(entity, false, false), i => i.ContentType == typeof(Project));
            Assert.Contains(MappingStore.GetBaseTypes(typeof(SpecialProject).GetMapping(), true, false), i => i.ContentType == typeof(Project));
            Assert.Equal(1, System.Reflection.ReflectionHelper.AmountOfBaseClasses(typeof(SpecialProject), typeof(Security.AuditLog.IAuditable)));
            Assert.False(MappingStore.IsImplemented<Project>());

            var project = typeof(Project).GetMapping();
            // Each kind of member maps to its own property class: a single reference, an
            // inverse-linked list, a primary collection and the identifier.
            Assert.IsType<EntityProperty>(project.NavigateTo("Parent"));
            Assert.IsType<RelatedInverseLinkedList>(project.NavigateTo("SubProjects"));
            Assert.IsType<PrimaryRelatedCollection>(project.NavigateTo("Tags"));
            Assert.IsType<IdentifierProperty>(project.NavigateTo("ID"));
            // A path may pass through a collection, here SubProjects, and still end on a scalar
            // member.
            Assert.Equal("UserName", project.NavigateTo("SubProjects.Owner.UserName").Name);
            Assert.Throws<PathNotFoundException>(() => project.NavigateTo("Parent.Budget"));
            Assert.Throws<PathNotFoundException>(() => Application.Current.Mapping.Model.NavigateTo("Example.Nothing"));
        }

        [Fact]
        public void PointersPrintAsTheyParse()
        {
            TestApplication.StartExample();
            var project = new Project { Name = "Apollo" };
            project.Save();
            EntityStore.Flush();
            var id = project.ID;

            // Each form must print back exactly as given: a type, a stored entity, a collection
            // under an entity, and a navigation path under an entity.
            foreach (var text in new[] { "Example.Project", "Example.Project/" + id, "Example.Project/" + id + "/SubProjects", "Example.Project/" + id + "/Owner.UserName" })
            {
                Assert.Equal(text, ContentPointer.Parse(text).ToString());
            }
            // A pointer that starts with a slash has no type name, and Project is expected to be
            // found from the stored entity's identifier. That is why the project was saved and
            // flushed first. A random Guid on its own is refused below.
            var collection = ContentPointer.Parse("/" + id + "/SubProjects");
            Assert.True(collection.IsCollectionPointer && collection.IsStored);
            Assert.Equal(typeof(Project), collection.NavigationClass.ContentType);
            var navigation = ContentPointer.Parse("Example.Project/" + id + "/Owner.UserName");
            Assert.False(navigation.IsCollectionPointer);
            Assert.Equal(typeof(User), navigation.NavigationClass.ContentType);
            Assert.True(ContentPointer.Parse("Example.Project").IsCollectionPointer);
            Assert.True(ContentPointer.Parse("Example.Project/" + Guid.Empty).IsEmptyIdentifier);
            Assert.Equal("Example.Project/" + id, project.GetPointer().ToString());
            Assert.Throws<PathNotFoundException>(() => ContentPointer.Parse(Guid.NewGuid().ToString()));
        }

        [Fact]
        public void ValuesByPath()
        {
            Application.Start(TestApplication.CreateExampleRoot());
            var mapping = typeof(Project).GetMapping();
            // Neither project is saved, so value paths are shown to work on in-memory instances.
            var project = new Project { Name = "Gemini", Parent = new Project { Name = "NASA" } };
            Assert.Equal("NASA", mapping.GetValue(project, "Parent.Name"));
            mapping.SetValue(project, "Parent.Description", "Agency");
            Assert.Equal("Agency", project.Parent.Description);
            // Owner is null, and the path is expected to give null instead of throwing.
            Assert.Null(mapping.GetValue(project, "Owner.UserName"));
            // With the third argument true, the unset Tags reads as null. Without it, the call
            // returns a non-null value.
            Assert.Null(mapping.GetValue(project, "Tags", true));
            Assert.NotNull(mapping.GetValue(project, "Tags"));
            Assert.Equal("Gemini", mapping.GetStringValue(project, "Name"));

            var crew = new Crew();
            var astronaut = new Astronaut();
            var members = typeof(Crew).GetMapping().NavigateTo("Members") as RelatedCollectionBase;
            // Adding from the crew side is expected to fill the astronaut's Crews too, and
            // removing is expected to clear both sides.
            members.AddValue(crew, astronaut);
            Assert.Equal(new[] { crew }, astronaut.Crews);
            members.RemoveValue(crew, astronaut);
            Assert.Empty(crew.Members);
            Assert.Empty(astronaut.Crews);
        }

        [Fact]
        public void ModelValidationReportsTheModulesIssues()
        {
            Application.Start(TestApplication.CreateExampleRoot());
            // Validation of the plain example is expected to pass before the failing module is
            // added.
            MappingStore.Validate();

            var exception = Assert.Throws<ModelValidationException>(() => StartExampleWith("FailingModule"));
            Assert.Contains("always fails", exception.Message);
            // The message holds the module's text, and the issue list holds only that one issue.
            Assert.Single(exception.Issues);
        }

        [Fact]
        public void LabelsComeFromTheTitleTranslations()
        {
            Application.Start(TestApplication.CreateExampleRoot());
            // Labels are expected from the translations, so IsApproved shows a text other than its
            // name. Project's Name is expected to show the key Project_Name.
            Assert.Equal("Login Enabled", MappingStore.GetLabel(typeof(User), "IsApproved"));
            Assert.Equal("Reset Password", typeof(User).GetMapping().NavigateTo("Reset").Label);
            Assert.Equal("Project_Name", typeof(Project).GetMapping().NavigateTo("Name").Label);

        }

        [Fact]
        public void SortersOrderTheModel()
        {
            StartExampleWith("SortingModule");
            // With SortingModule loaded, the first two types follow the sorter: Project, then
            // ApiKey.
            var model = Application.Current.Mapping.Model.GetModel(false).ToList();
            Assert.Equal(typeof(Project), model[0].ContentType);
            Assert.Equal(typeof(ApiKey), model[1].ContentType);
            // A result of -1 means the example assembly sorts before the test assembly.
            Assert.Equal(-1, AssemblySorter.Default.Compare(typeof(Project).Assembly, typeof(ModelTests).Assembly));
            Assert.Equal("Name", typeof(Project).GetMapping().Properties.First().Name);
            Assert.Equal(new[] { "UserName", "EmailAddress" }, typeof(User).GetMapping().Properties.Select(i => i.Name).Where(i => i == "UserName" || i == "EmailAddress"));

            // Keys 2 and 3 share the value a, so sorting by value puts them first, in the order
            // they were added, followed by key 1 with b. The expected key order is 2, 3, 1.
            var names = new IndexedDictionary<int, string>();
            names.Add(1, "b");
            names.Add(2, "a");
            names.Add(3, "a");
            names.Sort(Comparer<string>.Default);
            Assert.Equal(new[] { 2, 3, 1 }, names.Keys);
        }
    }
}
