/*
 * Security exception whose Message always comes from ApplicationTranslation.PermissionException;
 * the only constructor takes no text, so no caller can change the message.
 */
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Security
{
    public class PermissionException : SecurityException
    {
        #region Fields

        public override string Message
        {
            get
            {
                return ApplicationTranslation.PermissionException;
            }
        }

        #endregion Fields

        #region Constructors

        public PermissionException()
        {
        }

        #endregion Constructors
    }
}
