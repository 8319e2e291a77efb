/// <summary>
/// Internal states with implicit values 0 to 4, with InArray first and therefore the default.
/// </summary>
internal enum Condition
{
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
}
