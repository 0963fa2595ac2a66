/*
 * Converts between HTTP verb strings and APIMethod values in both directions, and picks out the
 * verbs that write data. Parse maps text to a value, GetHttpMethod maps one value back to text,
 * and GetHttpMethods turns a combined flag value into one string.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.API.Request
{
    public static class APIMethodHelper
    {
        /// <summary>
        /// ToUpper makes the match ignore case, so "post" gives Post. Null, empty or any other
        /// verb, such as "HEAD", gives None.
        /// </summary>
        public static APIMethod Parse(string methodName)
        {
            if (string.IsNullOrEmpty(methodName))
            {
                return APIMethod.None;
            }

            switch (methodName.ToUpper())
            {
                case "GET":
                    return APIMethod.Get;
                case "POST":
                    return APIMethod.Post;
                case "PATCH":
                    return APIMethod.Patch;
                case "PUT":
                    return APIMethod.Put;
                case "DELETE":
                    return APIMethod.Delete;
                default:
                    return APIMethod.None;
            }
        }

        /// <summary>
        /// True only for Patch, Post and Put. EntityRestApi uses it to decide whether the root
        /// entity is saved.
        /// </summary>
        public static bool IsSavingMethod(this APIMethod sender)
        {
            return sender == APIMethod.Patch || sender == APIMethod.Post || sender == APIMethod.Put;
        }

        /// <summary>
        /// Tests every enum value with HasFlag, maps each match through GetHttpMethod and joins the
        /// verbs with commas in Enum.GetValues order. If nothing matches, the result is null rather
        /// than an empty string.
        /// </summary>
        public static string GetHttpMethods(this APIMethod sender)
        {
            var items = new List<string>();
            foreach (APIMethod method in Enum.GetValues(typeof(APIMethod)))
            {
                if (sender.HasFlag(method))
                {
                    items.Add(method.GetHttpMethod());
                }
            }

            string result = null;
            foreach(var item in items)
            {
                if (string.IsNullOrEmpty(result))
                {
                    result = item;
                }
                else
                {
                    result = result + "," + item;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for None or for any value that is not exactly one of the five verbs.
        /// </summary>
        public static string GetHttpMethod(this APIMethod sender)
        {
            switch(sender)
            {
                case APIMethod.Get:
                    return "GET";

                case APIMethod.Post:
                    return "POST";

                case APIMethod.Put:
                    return "PUT";

                case APIMethod.Patch:
                    return "PATCH";

                case APIMethod.Delete:
                    return "DELETE";
            }
            return null;
        }
    }
}
