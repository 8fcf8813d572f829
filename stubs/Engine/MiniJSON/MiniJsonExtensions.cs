// Stand-in for the Prime31-era MiniJsonExtensions (shipped with MiniJSON): JSON to and from the game's collections, through Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class MiniJsonExtensions
{
    public static string toJson(this Dictionary<string, string> dictionary)
    {
        return JsonConvert.SerializeObject(dictionary);
    }

    // Null when the text is not a JSON object.
    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
