/*
 * Lets an implementer report the base class type that it is registered under.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}
