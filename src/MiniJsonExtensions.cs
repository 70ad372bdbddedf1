/*
 * Wraps MiniJSON as extension methods: Hashtable and string dictionaries encode to JSON text, and
 * JSON text decodes to an ArrayList or Hashtable through an as cast, which yields null when the
 * decoded root is of another type.
 */
using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable table)
    {
        return MiniJSON.jsonEncode(table);
    }

    public static string toJson(this Dictionary<string, string> dictionary)
    {
        return MiniJSON.jsonEncode(dictionary);
    }

    public static ArrayList arrayListFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
