/// <summary>
/// Callbacks that write a value to a JsonWriter, in an untyped internal form and a generic public
/// form.
/// </summary>
internal delegate void ExporterFunc (object obj, JsonWriter writer);

public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
