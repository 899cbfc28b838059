/*
 * Looks up the program's embedded Icon and qrcode_icon objects by name through one shared
 * ResourceManager and casts each to its image type.
 */
using System.Resources;

namespace Calbezo.Apps.PassKey.Properties;

/// <summary>
/// The program's resources (Resources.resx).
/// </summary>
internal static class Resources
{
    private static readonly ResourceManager _resourceManager = new("Calbezo.Apps.PassKey.Properties.Resources", typeof(Resources).Assembly);

    internal static Icon Icon => (Icon)_resourceManager.GetObject("Icon")!;

    internal static Bitmap qrcode_icon => (Bitmap)_resourceManager.GetObject("qrcode_icon")!;
}
