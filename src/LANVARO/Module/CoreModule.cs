using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.Claim.Builtin;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Sorter.Builtin;
using CALRIBEX.LANVARO.Workflow.Builtin;

namespace CALRIBEX.LANVARO.Module
{
    /// <summary>
    /// Registers the built-in jobs, key issuers, claims, access policy, entity types, title
    /// translation and sorter every application gets.
    /// </summary>
    public class CoreModule : Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            // The interval is in seconds, so EventSignaller is checked every minute.
            mapping.Application.RegisterIntervalProcess<EventSignaller>(60);
            // MediaStoreCleanup runs daily at 03:00 in the configured local time zone.
            mapping.Application.RegisterDailyProcess<MediaStoreCleanup>(3, 0);
            // OTPCleaner removes the expired one-time passwords once a day, at the same time.
            mapping.Application.RegisterDailyProcess<OTPCleaner>(3, 0);
            mapping.Security.RegisterKeyIssuer<UserKeyIssuer>("user");
            mapping.Security.RegisterKeyIssuer<ApiKeyIssuer>("apikey");
            mapping.Security.RegisterClaim<FullAccessUser>();

            mapping.Security.RegisterAccessPolicy<Security.AccessPolicy.BuiltIn.FullAccessUserPolicy>(
                "fullaccess",
                "Volledige toegang");

            mapping.Model.RegisterType<EntityEvent>();
            mapping.Model.RegisterPoco<TimelineEntry>();
            mapping.Model.RegisterType<User>();
            mapping.Model.RegisterType<ApiKey>();

            mapping.Model.RegisterTitleTranslation<Resources.ModelTranslation>();
            
            // Sorter namespace classes
            mapping.Model.RegisterSorter<ASFModelSorter>();

            mapping.MQL.RegisterOperator<MQL.EqualsOperator>("equals", "Equals");
        }
    }
}
