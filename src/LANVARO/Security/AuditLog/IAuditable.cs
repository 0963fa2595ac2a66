using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Security.AuditLog
{
    /// <summary>
    /// An entity whose changes are recorded in the audit trail.
    /// </summary>
    public interface IAuditable : IEntity
    {
    }
}
