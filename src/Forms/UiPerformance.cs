using System.Windows.Forms;

namespace SinKey.Forms;

// PLACEHOLDER (issue 5 replaces it)
internal static class UiPerformance
{
    public static void EnableDoubleBuffering(Control control) { }
}
