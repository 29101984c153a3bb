using System.Reflection;
using System.Windows.Forms;

namespace SinKey.Forms;

internal static class UiPerformance
{
    /// <summary>
    /// Sets the protected DoubleBuffered property, which controls such as DataGridView and
    /// TabControl do not expose, so they repaint without flicker.
    /// </summary>
    public static void EnableDoubleBuffering(Control control)
    {
        typeof(Control)
            .GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)?
            .SetValue(control, true, null);
    }
}
