/*
 * Entities implementing this interface hand out a WarningMessage on request.
 */
namespace CALRIBEX.LANVARO.Model
{
    public interface IWarningMessageContainer : IEntity
    {
        WarningMessage GetWarningMessage();
    }
}
