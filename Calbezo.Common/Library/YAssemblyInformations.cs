using System.Reflection;
using System.Runtime.CompilerServices;

namespace Calbezo.Common.Library;

/// <summary>
/// Reads the version, title and folder of an assembly of the running program.
/// </summary>
public static class YAssemblyInformations
{
    /// <summary>
    /// ExecutingAssembly is the assembly that makes the call.
    /// </summary>
    public enum YTargetAssembly
    {
        ExecutingAssembly,
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Version GetAssemblyVersion(YTargetAssembly target = YTargetAssembly.ExecutingAssembly) =>
        Assembly.GetCallingAssembly().GetName().Version ?? new Version();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetAssemblyDirectory(YTargetAssembly target = YTargetAssembly.ExecutingAssembly) =>
        Path.GetDirectoryName(Path.GetFullPath(Assembly.GetCallingAssembly().Location)) ?? ".";

    /// <summary>
    /// The product name of the calling assembly followed by its version, as "Product - v1.2.3".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetAppTitle(YVersionFormat format = YVersionFormat.Release)
    {
        var assembly = Assembly.GetCallingAssembly();
        var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
        return $"{product} - v{(assembly.GetName().Version ?? new Version()).ToString(format)}";
    }

    /// <summary>
    /// Writes the number of parts the format names, padding missing parts with 0.
    /// </summary>
    public static string ToString(this Version version, YVersionFormat format)
    {
        int[] parts = [version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0)];
        return string.Join(".", parts.Take((int)format));
    }
}
