/*
 * Converts any object to T by passing it through a Newtonsoft JToken and logging the token first.
 * Null input is logged as an error and yields default(T).
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using App.Resources;

public class JsonConverter
{
    public static T ToTypedObject<T>(object value)
    {
        //https://www.newtonsoft.com/json/help/html/JsonCSharp.htm
        if (value == null) //로그 남기기
        {
            Debug.LogError(StringTable.GetString255() + typeof(T));
            return default(T);
        }

        Debug.Log(StringTable.GetString256() + JToken.FromObject(value));
        // The JObject cast throws InvalidCastException when value serializes to an array or a
        // primitive.
        return ((JObject)JToken.FromObject(value)).ToObject<T>();
    }
}
