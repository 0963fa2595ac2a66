/*
 * Describes an app entry: its name, label and resource URL, plus optional menu placement, icon and
 * per-instance embedding. The constructor sets the identity. Each fluent method sets one feature
 * and returns the same object so the calls can be chained.
 */
using CALRIBEX.LANVARO.Mapping;
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class AppConfigurationItem
    {
        public AppConfigurationItem(string name, string label, string resourceUrl)
        {
            Name = name;
            Label = label;
            ResourceUrl = resourceUrl;
        }

        public AppConfigurationItem EnableEmbedForInstance<T>() where T : class
        {
            return EnableEmbedForInstance<T>(null);
        }

        /// <summary>
        /// Marks the app as embeddable for entities of type T. The optional path finder maps one
        /// content pointer to another. The parameterless overload stores null here.
        /// </summary>
        public AppConfigurationItem EnableEmbedForInstance<T>(Func<ContentPointer, ContentPointer> pathFinder) where T : class
        {
            EntityType = typeof(T);
            InstancePathFinder = pathFinder;
            InstanceEmbedEnabled = true;

            return this;
        }

        public AppConfigurationItem AddToMenu()
        {
            InMenu = true;
            return this;
        }

        public AppConfigurationItem SetIcon(string icon)
        {
            Icon = icon;
            return this;
        }

        /// <summary>
        /// Setters are private, so these values change only through the constructor and the fluent
        /// methods.
        /// </summary>
        public Func<ContentPointer, ContentPointer> InstancePathFinder { get; private set; }
        public Type EntityType { get; private set; }
        public bool InMenu { get; private set; }
        public bool InstanceEmbedEnabled { get; private set; }
        public string ResourceUrl { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public string Label { get; private set; }
    }
}
