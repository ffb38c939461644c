/*
 * Finds a field or method by name among the public, private, instance and static members of the
 * target's type and reads or invokes it; Call unwraps TargetInvocationException so tests see the
 * handler's own exception.
 */
using System.Reflection;

/// <summary>Reaches the program's private fields and handlers, as its own events do.</summary>
public static class Reach
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, All).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }
}
