using System.Collections.Generic;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Security.AuditLog;
using CALRIBEX.LANVARO.Security.Principal;

[assembly: ModelAssembly]

namespace Example
{
    /// <summary>
    /// A project with an owner, a parent project, its sub projects, tags and a logo; the audit
    /// trail records its changes.
    /// </summary>
    [PersistedEntity, Auditable]
    public class Project : Entity, IAuditable
    {
        [PersistedProperty(Length = 100), Required, Searchable, DefaultOutput, DefaultSortValue]
        public virtual string Name { get; set; }

        [PersistedState, Searchable]
        public virtual string Description { get; set; }

        [PersistedState]
        public virtual User Owner { get; set; }

        [PersistedState]
        public virtual Project Parent { get; set; }

        [PersistedCollection, InverseRelatedProperty("Parent")]
        public virtual IList<Project> SubProjects { get; set; }

        [PersistedState]
        public virtual IList<string> Tags { get; set; }

        [PersistedState]
        public virtual EntityImage Logo { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
