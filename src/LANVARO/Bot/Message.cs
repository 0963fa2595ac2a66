/*
 * Message holds one incoming chat message, and its kind is worked out from which fields are set
 * rather than stored. IChannel, ICommand and IDocumentProcessor are the contracts through which
 * command and image handlers receive a channel and the message that arrived on it.
 */
using System;
using System.Globalization;

namespace CALRIBEX.LANVARO.Bot
{
    public class Message
    {
        public string ID { get; set; }
        /// <summary>
        /// Computed on every read. Attachment is checked first, so a message that has both bytes
        /// and a Command reports Photo. An empty Command string counts as no command and gives
        /// Text.
        /// </summary>
        public MessageType Type
        {
            get
            {
                MessageType type;
                if (Attachment != null)
                {
                    type = MessageType.Photo;
                }
                else if (!String.IsNullOrEmpty(Command))
                {
                    type = MessageType.Command;
                }
                else
                {
                    type = MessageType.Text;
                }
                return type;
            }
        }
        public string Bot { get; set; }
        public CultureInfo Language { get; set; }
        public string Sender { get; set; }
        public string Name { get; set; }
        public string Command { get; set; }
        public string Text { get; set; }
        public byte[] Attachment { get; set; }
    }

    public interface IChannel
    {
        string ID { get; }
        string Ask(string text, string placeholder);
        void Send(string text);
        void SendFromUrl(string url);
        void Reply(string text);
    }

    public interface ICommand
    {
        void Apply(IChannel channel, Message message);
    }

    public interface IDocumentProcessor
    {
        void Process(IChannel channel, Message message);
    }

    public enum MessageType
    {
        /// <summary>
        /// The Message.Type getter never yields None; it always picks Photo, Command or Text.
        /// </summary>
        None = 0,
        Photo,
        Text,
        Command
    }
}
