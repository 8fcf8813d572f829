// Stand-in for the Prime31-era MiniJSON class: decodes JSON through Newtonsoft.Json into MiniJSON's shapes (Hashtable, ArrayList, double, string, bool, null).
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MiniJSON
{
    // Reads the first JSON value of the text; null when there is none, as MiniJSON does.
    public static object jsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
            {
                return ToMiniJson(JToken.ReadFrom(reader));
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object ToMiniJson(JToken token)
    {
        switch (token.Type)
        {
        case JTokenType.Object:
            var table = new Hashtable();
            foreach (JProperty property in ((JObject)token).Properties()) table[property.Name] = ToMiniJson(property.Value);
            return table;
        case JTokenType.Array:
            var list = new ArrayList();
            foreach (JToken item in (JArray)token) list.Add(ToMiniJson(item));
            return list;
        case JTokenType.Integer:
        case JTokenType.Float:
            return token.Value<double>();
        case JTokenType.Boolean:
            return token.Value<bool>();
        case JTokenType.Null:
            return null;
        default:
            return token.Value<string>();
        }
    }
}
