/*
 * Title and message text that the constructor sets once; both setters are private, so the values
 * stay fixed afterwards.
 */
using System;

namespace CALRIBEX.LANVARO.Model
{
    public class WarningMessage
    {
        public WarningMessage(String title, String message)
        {
            this.Title = title;
            this.Message = message;
        }

        public String Title { get; private set; }

        public String Message { get; private set; }
    }
}
