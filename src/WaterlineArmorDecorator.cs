using UnityEngine;
using Util;

/// <summary>
/// Decorator ：水线装甲  
/// ConcreteDecorate: WaterlineArmor
/// Component: Unit
/// ConcreteComponent: battleShipEntity
/// </summary>
public class WaterlineArmorDecorator : UnitDecorator
{
    /// <summary>
    /// Empty for now, kept so it can be extended later.
    /// </summary>
    public WaterlineArmorDecorator()
    {
        //WaterlineArmor 目前为空 方便升级
    }

    /// <summary>
    /// Wraps the given unit through the base decorator, adding nothing yet.
    /// </summary>
    public WaterlineArmorDecorator(IUnit unit)
        : base(unit)
    {
        //WaterlineArmor 目前为空 方便升级
    }
}
