using UnityEngine;
using Util;

/// <summary>
/// Decorator ：岛屿  
/// ConcreteDecorate: WarshipIsLand
/// Component: Unit
/// ConcreteComponent: battleShipEntity
/// </summary>
public class WarshipIslandDecorator : UnitDecorator
{
    /// <summary>
    /// Empty for now, kept so it can be extended later.
    /// </summary>
    public WarshipIslandDecorator()
    {
        //WarshipIsLand 目前为空 方便升级
    }

    /// <summary>
    /// Wraps the given unit through the base decorator, adding nothing yet.
    /// </summary>
    public WarshipIslandDecorator(IUnit unit)
        : base(unit)
    {
        //WarshipIsLand 目前为空 方便升级
    }
}
