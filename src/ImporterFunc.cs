/// <summary>
/// Conversion callbacks from an input value to a result, in untyped internal and generic public
/// forms.
/// </summary>
internal delegate object ImporterFunc (object input);

public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
