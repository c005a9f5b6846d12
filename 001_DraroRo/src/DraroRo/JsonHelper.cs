/*
 * Turns the JSON text of the pages and replies into the model classes and back, with Newtonsoft.
 * Members that are declared object keep what Newtonsoft gives them (JObject, JArray or a plain
 * value), so their ToString() is JSON text again. Bad text throws; the callers catch.
 */
using Newtonsoft.Json;

namespace DraroRo
{
    public static class JsonHelper
    {
        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ObjectToJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
