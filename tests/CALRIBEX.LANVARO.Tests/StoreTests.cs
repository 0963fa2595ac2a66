/*
 * Checks the example application's entity store with xUnit facts: saving, loading, deleting, hooks
 * and listeners, validation, value conversion, queries, data filters and scheduled events. The
 * types declared first are test entities, a listener, an event processor and data filters that the
 * facts register or apply. Each fact starts a fresh example application through
 * TestApplication.StartExample, stores projects through the Store helper, and calls Flush before
 * reading back. Whether a change is visible to queries before or after Flush is part of what the
 * facts assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Model.DataFilter;
using CALRIBEX.LANVARO.Model.Event;
using CALRIBEX.LANVARO.MQL;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Workflow.Builtin;
using Example;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// An entity of the tests' that records its own hooks.
    /// </summary>
    public class HookedProject : Project
    {
        /// <summary>
        /// Collects the name of each hook in the order it fires, so a fact can compare the whole
        /// sequence.
        /// </summary>
        public List<string> Calls = new List<string>();

        [PersistedState]
        public virtual bool Landed { get; set; }

        /// <summary>
        /// Site becomes required only while Landed is true; the fact below saves with Landed set
        /// and no Site and expects the single issue on Site.
        /// </summary>
        [PersistedState, Required, ConditionalAvailability("Landed", true)]
        public virtual string Site { get; set; }

        protected override void OnBeforeCreate() { Calls.Add("before create"); }
        public override void OnCreating() { Calls.Add("create"); }
        protected override void OnBeforeUpdate() { Calls.Add("before update"); }
        /// <summary>
        /// Writes each change as Property:Old&gt;New, joined by commas; renaming Mercury to Mercury
        /// 7 records "save Name:Mercury&gt;Mercury 7".
        /// </summary>
        protected override void OnSaving(UpdateChangeContext context) { Calls.Add("save " + string.Join(",", context.Changes.Select(i => i.PropertyName + ":" + i.OldValue + ">" + i.NewValue))); }
        protected override void OnBeforeDelete() { Calls.Add("before delete"); }
        protected override void OnDeleting() { Calls.Add("delete"); }
        protected override bool OnCommitted() { Calls.Add("committed"); return true; }
    }

    public class BudgetedProject : Project
    {
        [PersistedState, Searchable]
        public virtual decimal Budget { get; set; }
    }

    public class Portfolio : Entity
    {
        [PersistedCollection]
        public virtual ICollection<Project> Projects { get; set; }
    }

    public class ProjectListener : EntityEventListener<Project>
    {
        /// <summary>
        /// The list is static and shared, so a fact that checks it clears it first.
        /// </summary>
        public static List<string> Calls = new List<string>();

        protected override void OnInsert(Project entity) { Calls.Add("insert " + entity.Name); }
        /// <summary>
        /// Also records whether Name is among the changes, giving "update Mercury 7 True" for a
        /// rename.
        /// </summary>
        protected override void OnUpdate(Project entity, UpdateChangeContext context) { Calls.Add("update " + entity.Name + " " + context.IsChanged("Name")); }
        protected override void OnDelete(Project entity) { Calls.Add("delete " + entity.Name); }
        protected override void OnInserted(Project entity) { Calls.Add("inserted " + entity.Name); }
    }

    public class RenameProcessor : EventProcessor<Project>
    {
        protected override void Apply(Project instance)
        {
            // The event fact expects this suffix only once the scheduled event has been processed.
            instance.Name = instance.Name + " (reviewed)";
        }
    }

    public class ApolloOnly : DataFilter<Project>
    {
        protected override IQueryable<Project> ApplyInternal(ContentPointer pointer, IQueryable<Project> baseQuery)
        {
            // A prefix match, so both "Apollo" and "Apollo 11" pass.
            return baseQuery.Where(i => i.Name.StartsWith("Apollo"));
        }
    }

    public class GeminiOnly : EntityDataFilter<Project>
    {
        protected override IQueryable<Project> ApplyInternal(ContentPointer pointer, IQueryable<Project> baseQuery)
        {
            return baseQuery.Where(i => i.Name == "Gemini");
        }
    }

    public class TaggedOnly : DynamicDataFilter<Project>
    {
        public override IQueryable Apply(ContentPointer pointer, IQueryable baseQuery)
        {
            // A Dynamic LINQ string predicate on the untyped query that keeps projects with at
            // least one tag.
            return baseQuery.Where("Tags.Count > 0");
        }
    }

    public class StoreTests
    {
        /// <summary>
        /// Builds a project with the given tags and, when there is a parent, also enters it in the
        /// parent's SubProjects before saving.
        /// </summary>
        private static Project Store(string name, Project parent = null, params string[] tags)
        {
            var project = new Project { Name = name, Parent = parent, Tags = tags.ToList() };
            if (parent != null)
            {
                // Adds through the mapped SubProjects relation, so the parent's collection holds
                // the child as well as the child pointing at its parent.
                typeof(Project).GetMapping().Relations["SubProjects"].As<RelatedCollectionBase>().AddValue(parent, project);
            }
            project.Save();
            return project;
        }

        [Fact]
        public void SaveLoadQueryAndDeleteEntities()
        {
            var application = TestApplication.StartExample();
            var owner = User.Create("owner", "Secret123", "owner@example.com", "fullaccess");
            var apollo = Store("Apollo", null, "moon");
            apollo.Owner = owner;
            apollo.Save();
            var eleven = Store("Apollo 11", apollo);
            // Flushes so that the new scope below loads these projects from the store.
            EntityStore.Flush();
            // Two new, unsaved projects count as distinct members of a set.
            Assert.Equal(2, new HashSet<Project> { new Project { Name = "Gemini" }, new Project { Name = "Mercury" } }.Count);

            // The loads below run in a fresh scope; the Same check shows that within one scope the
            // same ID yields the same instance.
            application.BeginScope(null);
            var loaded = EntityStore.Load<Project>(apollo.ID);
            Assert.Equal("owner", loaded.Owner.UserName);
            Assert.Equal(new[] { "moon" }, loaded.Tags);
            Assert.Equal(new[] { eleven.ID }, loaded.SubProjects.Select(i => i.ID));
            Assert.Same(loaded, EntityStore.Load(eleven.ID).As<Project>().Parent);
            Assert.True(EntityStore.Exists(eleven.ID));
            Assert.Equal(2, EntityStore.Query<Project>().Count());

            // The deletion shows in queries at once, but Exists and Load are checked only after
            // Flush.
            eleven.Delete();
            Assert.Equal(1, EntityStore.Query<Project>().Count());
            EntityStore.Flush();
            Assert.False(EntityStore.Exists(eleven.ID));
            Assert.Throws<ObjectNotFoundException>(() => EntityStore.Load(eleven.ID));

            // Saved but not flushed, so Rollback discards it and the count stays at 1.
            Store("Gemini");
            EntityStore.Rollback();
            Assert.Equal(1, EntityStore.Query<Project>().Count());

            application.Mapping.Model.RegisterType<Portfolio>();
            // Cloning a portfolio whose Projects is null leaves it null.
            Assert.Null(EntityStore.CloneAs<Portfolio>(new Portfolio()).Projects);
        }

        [Fact]
        public void HooksAndListenersRunAndInvalidEntitiesAreRefused()
        {
            var application = TestApplication.StartExample();
            application.Mapping.Model.RegisterType<HookedProject>();
            application.Mapping.Model.RegisterEventListener<ProjectListener>();
            ProjectListener.Calls.Clear();

            var project = new HookedProject { Name = "Mercury" };
            project.Save();
            // Saving a new entity runs "before create" and then "create"; "committed" only appears
            // after the Flush.
            Assert.Equal(new[] { "before create", "create" }, project.Calls);
            EntityStore.Flush();
            // LastSavedDate stays null after the insert and is set by the later update save.
            Assert.Null(project.LastSavedDate);
            project.Name = "Mercury 7";
            project.Save();
            Assert.NotNull(project.LastSavedDate);
            project.Delete();
            Assert.Equal(new[] { "before create", "create", "committed", "before update", "save Name:Mercury>Mercury 7", "before delete", "delete" }, project.Calls);
            // The listener sees insert and inserted for the first save, an update that reports
            // Name as changed, then the delete.
            Assert.Equal(new[] { "insert Mercury", "inserted Mercury", "update Mercury 7 True", "delete Mercury 7" }, ProjectListener.Calls);

            // A project without a Name fails with exactly one issue, on Name.
            var invalid = Assert.Throws<ValidationErrorsException>(() => new Project().Save());
            Assert.Equal("Name", invalid.Result.Issues.Single().Path);
            invalid = Assert.Throws<ValidationErrorsException>(() => new HookedProject { Name = "Apollo 11", Landed = true }.Save());
            Assert.Equal("Site", invalid.Result.Issues.Single().Path);
            // Validation reaches into SubProjects: a nameless child makes the parent invalid.
            Assert.False(new Model.Validator.EntityValidator().IsValid(new Project { Name = "Apollo", SubProjects = new List<Project> { new Project() } }));
            // The refused entities were never stored and the hooked project was deleted, so no
            // projects remain.
            Assert.Equal(0, EntityStore.Query<Project>().Count());
        }

        [Fact]
        public void PocosAreSavedLoadedAndDeleted()
        {
            TestApplication.StartExample();
            var file = new EntityFile { Filename = "plan.pdf", Title = "Plan" };
            // Plain objects go through SaveEager and PocoStore; the ID is assigned on save.
            file.SaveEager();
            Assert.NotEqual(Guid.Empty, file.ID);
            Assert.Equal("Plan", PocoStore.Load<EntityFile>(file.ID).Title);
            Assert.Single(PocoStore.Query<EntityFile>());
            file.DeleteEager();
            // LoadOrDefault returns null after the delete, where the entity Load above throws.
            Assert.Null(PocoStore.LoadOrDefault<EntityFile>(file.ID));
        }

        [Fact]
        public void ValuesConvertToAndFromText()
        {
            TestApplication.StartExample();
            var apollo = Store("Apollo");
            EntityStore.Flush();
            var date = new DateTime(2024, 7, 20, 20, 17, 0, DateTimeKind.Utc);
            // Booleans become "TRUE", decimals use a dot, and types are written as their full
            // name.
            Assert.Equal("TRUE", ValueConverter.ToSerializationValue(true));
            Assert.Equal("2.5", ValueConverter.ToSerializationValue(2.5m));
            Assert.Equal("Example.Project", ValueConverter.ToSerializationValue(typeof(Project)));
            Assert.Equal(typeof(Project), ValueConverter.FromStringValue(typeof(Type), "Example.Project"));
            Assert.Same(apollo, ValueConverter.FromStringValue(typeof(Project), apollo.ID.ToString()));
            // An entity can be found by its ID or, as "Apol" shows, by the start of its name; an
            // unknown Guid gives null.
            Assert.Same(apollo, ValueConverter.FromStringValue(typeof(Project), "Apol"));
            Assert.Null(ValueConverter.FromStringValue(typeof(Project), Guid.NewGuid().ToString()));
            Assert.Equal(date, ValueConverter.FromStringValue(typeof(DateTime), "2024-07-20 20:17:00"));
            Assert.Equal(date, ((Project)ValueConverter.FromDictionary(typeof(Project), new Dictionary<string, object> { { "CreatedDate", date } })).CreatedDate);
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The date is written under German culture and parsed after the culture is restored;
            // the round trip still gives the same date.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            var text = ValueConverter.ToSerializationValue(date);
            System.Globalization.CultureInfo.CurrentCulture = culture;
            Assert.Equal(date, ValueConverter.FromStringValue(typeof(DateTime), text));
            Assert.Equal(42, ValueConverter.FromStringValue(typeof(int), "42"));
            // Enum names match regardless of case, and byte arrays are read as base64 text.
            Assert.Equal(DayOfWeek.Friday, ValueConverter.FromStringValue(typeof(DayOfWeek), "friday"));
            Assert.Equal(new byte[] { 1, 2 }, ValueConverter.FromStringValue(typeof(byte[]), "AQI="));
            Assert.Equal("Example.Project/" + apollo.ID, ValueConverter.FromStringValue(typeof(ContentPointer), "Example.Project/" + apollo.ID).ToString());

            var project = new Project { Name = "Gemini", Parent = apollo };
            // Dotted paths follow references: Parent.Name reads apollo's name, and SetValue writes
            // through to apollo itself.
            Assert.Equal("Apollo", ValueRetriever.GetValue(project, "Parent.Name"));
            ValueRetriever.SetValue(project, "Parent.Description", "Moon");
            Assert.Equal("Moon", apollo.Description);
            Assert.Equal("Apollo", ValueRetriever.GetLabel(project, "Parent"));
            // AddValue and ContainsValue work on collection properties.
            ValueRetriever.AddValue(project, "SubProjects", apollo);
            Assert.True(ValueRetriever.ContainsValue(project, "SubProjects", apollo));
        }

        [Fact]
        public void QueriesWithDynamicLinqQuickSearchAndMql()
        {
            TestApplication.StartExample();
            var apollo = Store("Apollo", null, "moon");
            // The description is set after Save but before Flush, and the quick search for "seats"
            // below still finds it.
            Store("Gemini").Description = "two seats";
            Store("Mercury", apollo);
            EntityStore.Flush();

            Assert.Equal(new[] { "Gemini" }, EntityStore.Query(typeof(Project)).Where("Name == @0", "Gemini").Cast<Project>().Select(i => i.Name));
            Assert.Equal(new[] { "Mercury", "Gemini", "Apollo" }, EntityStore.Query(typeof(Project)).OrderBy("Name descending").Cast<Project>().Select(i => i.Name));
            Assert.Equal(new[] { "Gemini" }, EntityStore.Query<Project>().QuickSearch("seats").Select(i => i.Name));
            // Quick search matches part of a name, so "pol" finds Apollo.
            Assert.Equal(new[] { "Apollo" }, EntityStore.Query<Project>().QuickSearch("pol").Select(i => i.Name));
            // Searching the SubProjects property returns the parent whose child matches "Merc".
            Assert.Equal(new[] { "Apollo" }, EntityStore.Query(typeof(Project)).QuickSearch("SubProjects", "Merc", QuickSearchMode.Contains).Cast<Project>().Select(i => i.Name));
            var pointer = typeof(Project).GetMapping().GetPointer();
            // The MQL queries use equals on a plain value, a collection and a reference compared
            // by ID; the unsupported operator "like" throws QueryException.
            Assert.Equal(new[] { "Mercury" }, EntityStore.Query(typeof(Project)).Where(pointer, "Name equals Mercury").Cast<Project>().Select(i => i.Name));
            Assert.Equal(new[] { "Apollo" }, EntityStore.Query(typeof(Project)).Where(pointer, "Tags equals moon").Cast<Project>().Select(i => i.Name));
            Assert.Equal(new[] { "Mercury" }, EntityStore.Query(typeof(Project)).Where(pointer, "Parent equals " + apollo.ID).Cast<Project>().Select(i => i.Name));
            Assert.Throws<QueryException>(() => EntityStore.Query(typeof(Project)).Where(pointer, "Name like Mercury"));

            // Registered part-way through; Budget is Searchable, so quick search matches the
            // decimal's text "93.5".
            Application.Current.Mapping.Model.RegisterType<BudgetedProject>();
            new BudgetedProject { Name = "Artemis", Budget = 93.5m }.Save();
            Assert.Equal(new[] { "Artemis" }, EntityStore.Query<BudgetedProject>().QuickSearch("93.5").Select(i => i.Name));
        }

        [Fact]
        public void DataFiltersNarrowQueries()
        {
            TestApplication.StartExample();
            Store("Apollo", null, "moon");
            Store("Gemini");
            Store("Apollo 11");
            EntityStore.Flush();
            var pointer = typeof(Project).GetMapping().GetPointer();
            IDataFilter[] filters = { new ApolloOnly(), new GeminiOnly(), new TaggedOnly(), new LinqDataFilter<Project>(i => i.Name.EndsWith("11")), new DLinqDataFilter<Project>("Name == @0", "Gemini") };
            // Applies each filter to the full project query and joins the sorted names with
            // commas, one string per filter in the order of the array.
            var names = filters.Select(i => string.Join(",", i.Apply(pointer, EntityStore.Query<Project>()).Cast<Project>().Select(p => p.Name).OrderBy(p => p))).ToList();
            Assert.Equal(new[] { "Apollo,Apollo 11", "Gemini", "Apollo", "Apollo 11", "Gemini" }, names);
            Assert.All(filters, i => Assert.True(i.CanApply(pointer)));
            // A typed filter refuses the pointer of another type, here User's.
            Assert.False(new ApolloOnly().CanApply(typeof(User).GetMapping().GetPointer()));
        }

        [Fact]
        public async Task RaisedEventsWaitUntilDue()
        {
            var application = TestApplication.StartExample();
            application.Mapping.Model.RegisterEventProcessor<Project>("review", new RenameProcessor());
            var apollo = Store("Apollo");
            // The event falls due one second from now.
            apollo.RaiseEvent("review", DateTime.UtcNow.AddSeconds(1));
            EntityStore.Flush();
            Assert.Single(EntityStore.Query<EntityEvent>());

            // The first run comes before the due time and leaves the name alone; after a 1.1
            // second sleep the second run applies the processor and removes the event.
            await new EventSignaller().Apply();
            Assert.Equal("Apollo", apollo.Name);
            System.Threading.Thread.Sleep(1100);
            await new EventSignaller().Apply();
            Assert.Equal("Apollo (reviewed)", EntityStore.Load<Project>(apollo.ID).Name);
            Assert.Empty(EntityStore.Query<EntityEvent>());

            // 1:00 local with an offset of 2 is 23:00 UTC the day before.
            application.Configuration.Environment.TimezoneOffset = 2;
            apollo.RaiseEvent("review", 2100, 1, 1, 1, 0);
            Assert.Equal(new DateTime(2099, 12, 31, 23, 0, 0), EntityStore.Query<EntityEvent>().Single().Date);
        }
    }

    internal static class Casting
    {
        /// <summary>
        /// The as cast returns null when the value is not a T; the Store helper uses it to reach
        /// the relation's AddValue.
        /// </summary>
        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }
    }
}
