/*
 * Turns API results into response bodies and reads request bodies. It supports raw bytes, JSON
 * from the default JsonSerializer, and dynamic LINQ grouping and projection driven by the request
 * query. WriteObject uses WriteBinary, so every JSON response goes through the same path that sets
 * the content type and writes bytes. The Read methods deserialize the request InputStream in the
 * other direction.
 */
#region Using
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CALRIBEX.LANVARO.API.Request;
using CALRIBEX.LANVARO.API.Response;
using CALRIBEX.LANVARO.Model;


using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using CALRIBEX.LANVARO.API.Serializer;
#endregion

namespace CALRIBEX.LANVARO.API
{
    public static class APIWriter
    {
        public static void WriteBinary(this IAPIResponse sender, byte[] data, string contentType)
        {
            WriteBinary(sender, data, contentType, null);
        }

        /// <summary>
        /// The content type is set before the bytes go to OutputStream. The disposition header is
        /// added only for a non-empty fileName, so a null or empty name leaves the response without
        /// an attachment header.
        /// </summary>
        public static void WriteBinary(this IAPIResponse sender, byte[] data, string contentType, string fileName)
        {
            sender.ContentType = contentType;
            sender.OutputStream.Write(data, 0, data.Length);
            if (!string.IsNullOrEmpty(fileName))
            {
                // For example, fileName "report.csv" gives "attachment; filename=report.csv".
                sender.Headers["Content-Disposition"] = string.Format("attachment; filename={0}", fileName);
            }
        }

        public static void WriteObject(this IAPIResponse sender, object instance)
        {
            // Only enumerables are shaped by the query. Any other object is serialized unchanged,
            // and an enumerable with no grouping or select clause is also serialized as it is.
            if (instance is System.Collections.IEnumerable)
            {
                var query = sender.Context.Request.GetQuery();
                // Grouping runs before Select, so a select clause is evaluated against the groups
                // and not against the original items.
                if (!string.IsNullOrEmpty(query.Grouping))
                {
                    IQueryable queryable = null;
                    if (instance is IQueryable)
                    {
                        // An IQueryable is re-wrapped through ToArrayList().AsQueryable(), so the
                        // dynamic expression runs on that list and not on the source provider.
                        queryable = (instance as IQueryable).ToArrayList().AsQueryable();
                    }
                    else if (instance is System.Collections.IEnumerable)
                    {
                        queryable = (instance as System.Collections.IEnumerable).AsQueryable();
                    }

                    if (queryable != null)
                    {
                        try
                        {
                            // "it" makes each group hold the whole elements, keyed by the parsed
                            // grouping expression.
                            instance = queryable.GroupBy(query.Grouping, "it");
                        }
                        catch(Exception ex)
                        {
                            // Any failure while parsing or applying the grouping becomes
                            // INVALID_REQUEST.
                            throw new APIException(StatusCode.INVALID_REQUEST, "Invalid group by clause", ex);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(query.Select))
                {
                    IQueryable queryable = null;
                    if (instance is IQueryable)
                    {
                        // After grouping, instance is already the queryable returned by GroupBy,
                        // so it is used directly and not re-wrapped.
                        if (!string.IsNullOrEmpty(query.Grouping))
                        {
                            queryable = instance as IQueryable;
                        }
                        else
                        {
                            queryable = (instance as IQueryable).ToArrayList().AsQueryable();
                        }
                    }
                    else if (instance is System.Collections.IEnumerable)
                    {
                        queryable = (instance as System.Collections.IEnumerable).AsQueryable();
                    }

                    if (queryable != null)
                    {
                        try
                        {
                            instance = queryable.Select(query.Select);                            
                        }
                        catch(System.Linq.Dynamic.Core.Exceptions.ParseException ex)
                        {
                            throw new APIException(StatusCode.INVALID_REQUEST, "Invalid select clause", ex);
                        }
                    }
                }
            }
            // The body is serialized fully into memory first, then written in a single WriteBinary
            // call with the JSON content type.
            using (MemoryStream ms = new MemoryStream())
            {                
                LANVARO.API.Serializer.JsonSerializer.Default.Write(instance, ms);
                sender.WriteBinary(ms.ToArray(), "application/json");
            }            
        }

        public static T Read<T>(this IAPIRequest sender)
        {
            return (T)sender.Read(typeof(T));
        }

        public static object Read(this IAPIRequest sender, Type type)
        {
            return LANVARO.API.Serializer.JsonSerializer.Default.Read(type, sender.InputStream);
        }

        public static object ReadDynamic(this IAPIRequest sender)
        {
            return LANVARO.API.Serializer.JsonSerializer.Default.ReadDynamic(sender.InputStream);
        }

        public static byte[] ReadBinary(this IAPIRequest sender)
        {
            // The buffer is sized from InputStream.Length, so the stream must support Length, and
            // the read starts at its current position.
            byte[] data = new byte[sender.InputStream.Length];
            sender.InputStream.Read(data, 0, data.Length);
            return data;
        }
    }
}
