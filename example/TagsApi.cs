using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.API.Rest;
using CALRIBEX.LANVARO.Model;

namespace Example
{
    /// <summary>
    /// The tags of the projects: GET lists them all, POST tags a project.
    /// </summary>
    public class TagsApi : RestApi<TagsApi.Tagging, IEnumerable<string>>
    {
        public class Tagging
        {
            public Guid Project { get; set; }

            public string Tag { get; set; }
        }

        protected override IEnumerable<string> GetDefault(IAPIContext context)
        {
            return EntityStore.Query<Project>().ToList().Where(i => i.Tags != null).SelectMany(i => i.Tags).Distinct().OrderBy(i => i).ToList();
        }

        /// <summary>
        /// Adds the tag to the project and answers with the project's tags.
        /// </summary>
        protected override IEnumerable<string> Post(IAPIContext context, Tagging instance)
        {
            var project = EntityStore.Load<Project>(instance.Project);
            project.Tags = project.Tags ?? new List<string>();
            project.Tags.Add(instance.Tag);
            project.Save();
            return project.Tags;
        }
    }
}
