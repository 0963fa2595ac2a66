/*
 * Registers the framework's built-in parts on the mapping passed to Apply. These are an interval
 * process and a daily process, the FullAccessUser claim with its fullaccess policy, the
 * EntityEvent, User and ApiKey model types, and TimelineEntry as a POCO. ModelTranslation is added
 * for titles and ASFModelSorter as the sorter. The module keeps no state of its own.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;
using CALRIBEX.LANVARO.Security.AccessPolicy.BuiltIn;
using CALRIBEX.LANVARO.Security.Claim.Builtin;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Sorter.Builtin;
using CALRIBEX.LANVARO.Workflow.Builtin;

namespace CALRIBEX.LANVARO.Module
{
    public class DefaultASFModule : Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            // system types
            mapping.Application.RegisterIntervalProcess<EventSignaller>(60);
            mapping.Application.RegisterDailyProcess<MediaStoreCleanup>(3, 0);

            // default claims
            mapping.Security.RegisterClaim<FullAccessUser>();

            mapping.Model.RegisterType<CALRIBEX.LANVARO.Model.EntityEvent>();
            mapping.Model.RegisterPoco<CALRIBEX.LANVARO.Model.TimelineEntry>();

            mapping.Model.RegisterType<User>();
            mapping.Model.RegisterType<ApiKey>();

            // default access policies
            mapping.Security.RegisterAccessPolicy<FullAccessUserPolicy>("fullaccess", "Volledige toegang");

            // title translation
            mapping.Model.RegisterTitleTranslation<ModelTranslation>();

            mapping.Model.RegisterSorter<ASFModelSorter>();
        }
    }
}
