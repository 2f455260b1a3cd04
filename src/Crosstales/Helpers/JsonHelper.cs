/*
 * Serializes an object to JSON by its runtime type with public fields included, since
 * System.Text.Json otherwise writes only properties.
 */
using System.Text.Json;

namespace Crosstales.Helpers
{
    public static class JsonHelper
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Public fields included.</summary>
        public static string SerializeToString(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }
}
