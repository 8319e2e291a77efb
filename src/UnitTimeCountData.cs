/// <summary>
/// A unit whose upgrade or repair is counting down.
/// </summary>
public class UnitTimeCountData
{
    public UnitDecorator unit;
}
