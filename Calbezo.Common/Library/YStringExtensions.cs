namespace Calbezo.Common.Library;

public static class YStringExtensions
{
    /// <summary>
    /// Splits on the separator and keeps only the trimmed parts that are not empty; a null string gives no part.
    /// </summary>
    public static string[] SplitNotNull(this string? value, char separator) =>
        (value ?? string.Empty)
            .Split(separator)
            .Select(x => x.Trim())
            .Where(x => x.Length != 0)
            .ToArray();

    public static bool IsNullOrWhiteSpace(this string? value) => string.IsNullOrWhiteSpace(value);

    public static bool IsNullOrEmpty(this string? value) => string.IsNullOrEmpty(value);
}
