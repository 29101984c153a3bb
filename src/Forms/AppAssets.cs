using System.Drawing;
using System.IO;

namespace SinKey.Forms;

/// <summary>
/// Shared images for the windows: the program icon from Resources/AppIcon.ico beside the program.
/// </summary>
internal static class AppAssets
{
    /// <summary>
    /// A stand-alone copy of the icon, or null when the file is missing or unreadable.
    /// </summary>
    public static Icon? GetAppIcon()
    {
        try
        {
            var iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "AppIcon.ico");
            if (!File.Exists(iconPath)) return null;
            using var stream = File.OpenRead(iconPath);
            using var icon = new Icon(stream, new Size(32, 32));
            return (Icon)icon.Clone();
        }
        catch
        {
            return null;
        }
    }
}
