/*
 * Wraps a BigInteger so that text in several bases can be parsed and then combined with shift,
 * bitwise, add and multiply operators, each of which returns a new value.
 */
using System.Globalization;
using System.Numerics;

namespace Calbezo.Common.Library;

/// <summary>
/// An integer of any size, read from "0x" (hexadecimal), "0o" (octal), "0b" (binary), "0d" or no
/// prefix (decimal) text, with spaces and underscores between digits allowed and a leading "-".
/// ToString() writes "0d" followed by the decimal value, such as "0d255" or "0d-1".
/// </summary>
public readonly struct YBigInteger
{
    private readonly BigInteger _value;

    private YBigInteger(BigInteger value)
    {
        _value = value;
    }

    public YBigInteger(string text)
    {
        _value = _parse(text);
    }

    private static BigInteger _parse(string text)
    {
        // Whitespace and underscores are removed anywhere in the text, not only between digits,
        // and letters are lowercased, so "0X_FF" reads as 255.
        var digits = new string((text ?? string.Empty).Where(x => !char.IsWhiteSpace(x) && x != '_').ToArray()).ToLowerInvariant();
        var negative = digits.StartsWith("-");
        if (negative)
            digits = digits.Substring(1);

        var radix = 10;
        // The prefix counts only when a digit follows it: "0x" alone keeps radix 10 and then fails
        // on the x.
        if (digits.Length > 2 && digits[0] == '0' && "xobd".Contains(digits[1]))
        {
            radix = digits[1] switch { 'x' => 16, 'o' => 8, 'b' => 2, _ => 10 };
            digits = digits.Substring(2);
        }
        if (digits.Length == 0)
            throw new FormatException($"'{text}' is not a number.");

        BigInteger value = 0;
        foreach (var c in digits)
        {
            // Any character outside 0-9 and a-f gets the radix itself as its value. The next check
            // therefore rejects it, along with digits too large for the base, such as 2 in binary.
            var digit = c is >= '0' and <= '9' ? c - '0' : c is >= 'a' and <= 'f' ? c - 'a' + 10 : radix;
            if (digit >= radix)
                throw new FormatException($"'{text}' is not a number.");
            // Horner step: for "0x1f" the value goes 1, then 1 * 16 + 15 = 31.
            value = value * radix + digit;
        }
        return negative ? -value : value;
    }

    /// <summary>
    /// checked makes counts outside the int range throw OverflowException instead of wrapping.
    /// </summary>
    public YBigInteger ShiftToLeft(long count) => new(_value << checked((int)count));

    public YBigInteger ShiftToRight(long count) => new(_value >> checked((int)count));

    public static YBigInteger operator ~(YBigInteger a) => new(~a._value);

    public static YBigInteger operator &(YBigInteger a, YBigInteger b) => new(a._value & b._value);

    public static YBigInteger operator |(YBigInteger a, YBigInteger b) => new(a._value | b._value);

    public static YBigInteger operator ^(YBigInteger a, YBigInteger b) => new(a._value ^ b._value);

    public static YBigInteger operator +(YBigInteger a, YBigInteger b) => new(a._value + b._value);

    public static YBigInteger operator *(YBigInteger a, YBigInteger b) => new(a._value * b._value);

    public override string ToString() => "0d" + _value.ToString(CultureInfo.InvariantCulture);
}
