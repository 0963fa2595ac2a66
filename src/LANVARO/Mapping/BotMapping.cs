/*
 * BotMapping is a registry holding at most one image processor and any number of commands keyed by
 * name, each stored with a display label. The generic overloads build the handler through its
 * parameterless constructor and then pass it to the instance overloads. Lookups return null when
 * nothing matches, so callers must check before invoking.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Bot;

namespace CALRIBEX.LANVARO.Mapping
{
    public class CommandInfo
    {
        public string Label { get; set; }
        public ICommand Command { get; set; }
    }

    public class BotMapping
    {
        private IDocumentProcessor _imageProcessor;

        /// <summary>
        /// Activator.CreateInstance&lt;T&gt; needs T to have a public parameterless constructor and
        /// throws MissingMethodException otherwise.
        /// </summary>
        public virtual void RegisterImageProcessor<T>()
            where T : IDocumentProcessor
        {
            T processor = Activator.CreateInstance<T>();
            RegisterImageProcessor(processor);
        }

        public virtual void RegisterImageProcessor(IDocumentProcessor processor)
        {
            // Each call replaces the earlier processor, so only the last one registered is
            // returned.
            _imageProcessor = processor;
        }

        public virtual void RegisterCommand<T>(string commandName, string label)
            where T : ICommand
        {
            T command = Activator.CreateInstance<T>();
            RegisterCommand(commandName, label, command);
        }

        private Dictionary<string, CommandInfo> _commands = new Dictionary<string, CommandInfo>();

        /// <summary>
        /// The first registration wins. A duplicate name is ignored, keeping the original label and
        /// command. A null name makes ContainsKey throw ArgumentNullException, and keys are matched
        /// case-sensitively.
        /// </summary>
        public virtual void RegisterCommand(string commandName, string label, ICommand command)
        {
            if (!_commands.ContainsKey(commandName))
            {
                _commands.Add(commandName, new CommandInfo { Label = label, Command = command });
            }
        }

        /// <summary>
        /// An unknown name gives null rather than an exception.
        /// </summary>
        public virtual ICommand GetCommand(string commandName)
        {
            if (_commands.ContainsKey(commandName))
            {
                return _commands[commandName].Command;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new name-to-label dictionary, so adding or removing entries in the result does
        /// not change the registered commands.
        /// </summary>
        public virtual Dictionary<string, string> GetCommandInfo()
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            foreach (KeyValuePair<string, CommandInfo> entry in _commands)
            {
                info.Add(entry.Key, entry.Value.Label);
            }

            return info;
        }

        public virtual IDocumentProcessor GetImageProcessor()
        {
            return _imageProcessor;
        }
    }
}
