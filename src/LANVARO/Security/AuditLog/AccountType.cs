/*
 * Two-valued enum with default numbering: User is 0 and System is 1.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog
{
    public enum AccountType
    {
        User,
        System
    }
}
