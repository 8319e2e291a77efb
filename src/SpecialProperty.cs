/// <summary>
/// A special fight property bonus, read from "propertyId$value".
/// </summary>
public class SpecialProperty
{
    public int propertyId;
    public int addPropertyValue;
}
