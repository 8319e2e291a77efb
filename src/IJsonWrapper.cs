/*
 * Contract for a JSON value that also acts as a list, a dictionary and an ordered dictionary. It
 * offers Is* queries for the value's kind, typed getters and setters, and serialisation either to
 * a string or through a JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;

public interface IJsonWrapper : IList, ICollection, IDictionary,
                              IOrderedDictionary
{
    bool IsArray    { get; }
    bool IsBoolean  { get; }
    bool IsDouble   { get; }
    bool IsInt      { get; }
    bool IsLong     { get; }
    bool IsObject   { get; }
    bool IsString   { get; }

    bool   GetBoolean ();
    double GetDouble  ();
    int    GetInt     ();
    JsonType GetJsonType ();
    long   GetLong    ();
    string GetString  ();

    void SetBoolean (bool val);
    void SetDouble  (double val);
    void SetInt     (int val);
    void SetJsonType (JsonType type);
    void SetLong    (long val);
    void SetString  (string val);

    string ToJson ();
    void   ToJson (JsonWriter writer);
}
