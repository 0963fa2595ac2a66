/*
 * Looks up translated titles, descriptions and examples in the current application's model
 * mapping. Each extension takes the key from an ITranslatable's ResourceKey and forwards it to the
 * string overload. A null sender or a missing current application gives an empty string instead of
 * a lookup.
 */
namespace CALRIBEX.LANVARO.Resources
{
    public static class ResourceTranslator
    {
        public static string GetTitle(this ITranslatable sender)
        {
            if (sender != null)
            {
                return ResourceTranslator.GetTitle(sender.ResourceKey);
            }

            return string.Empty;
        }

        public static string GetTitle(string name)
        {
            // This lets the method be called when no application is current, returning an empty
            // string instead of throwing.
            if (Application.Current == null)
            {
                return string.Empty;
            }

            return Application.Current.Mapping.Model.GetTitleTranslation(name);
        }

        public static string GetDescription(this ITranslatable sender)
        {
            if (sender != null)
            {
                return ResourceTranslator.GetDescription(sender.ResourceKey);
            }

            return string.Empty;
        }

        public static string GetExample(this ITranslatable sender)
        {
            if (sender != null)
            {
                return ResourceTranslator.GetExample(sender.ResourceKey);
            }

            return string.Empty;
        }

        public static string GetExample(string name)
        {
            if (Application.Current == null)
            {
                return string.Empty;
            }

            // The same ResourceKey selects the title, description and example, each through its
            // own model lookup.
            return Application.Current.Mapping.Model.GetExampleTranslation(name);
        }

        public static string GetDescription(string name)
        {
            if (Application.Current == null)
            {
                return string.Empty;
            }

            return Application.Current.Mapping.Model.GetDescriptionTranslation(name);
        }
    }
}
