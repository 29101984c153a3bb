using System.Drawing;

namespace SinKey.Forms;

// PLACEHOLDER (issue 5 replaces it)
internal static class AppAssets
{
    public static Icon? GetAppIcon() => null;
}
