/*
 * Null checks that throw a YNullReferenceException naming the checked expression.
 * CallerArgumentExpression fills in the name, so keys.CheckNull() reports "'keys' cannot be
 * null.".
 */
using System.Runtime.CompilerServices;

namespace Calbezo.Common.Library;

public class YNullReferenceException : YException
{
    public YNullReferenceException(string name)
        : base($"'{name}' cannot be null.")
    {
    }

    /// <summary>
    /// Returns the value, or throws when it is null.
    /// </summary>
    public static T CheckNull<T>(T? value, string name) =>
        value is null ? throw new YNullReferenceException(name) : value;
}

public static class YNullReferenceExceptionExtensions
{
    /// <summary>
    /// Returns the value itself when it is not null, so calls chain as in keys.CheckNull().Length.
    /// </summary>
    public static T CheckNull<T>(this T? value, [CallerArgumentExpression(nameof(value))] string name = "") =>
        YNullReferenceException.CheckNull(value, name);
}
