/*
 * Turns a NameValueCollection into a query string of key=value pairs joined by ampersands,
 * URL-encoding the values but not the keys.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace ResearchMaster.Extensions
{
    public static class NameValueCollectionExtensions
    {
        public static string GetQueryString(this NameValueCollection collection)
        {
            return String.Join("&", from key in collection.AllKeys
                                    select key + "=" + System.Web.HttpUtility.UrlEncode(collection[key]));
        }
    }
}
