/*
 * Reports the base class Type under which a component is registered.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}
