using System.Drawing;
using System.Drawing.Drawing2D;

namespace SinKey.Forms;

/// <summary>
/// Drawing helpers for the floating toolbar. A pill is a rounded rectangle whose corner radius is
/// half its height.
/// </summary>
internal static class ToolbarDraw
{
    public static GraphicsPath PillRectF(RectangleF r)
    {
        var path = new GraphicsPath();
        float d = Math.Min(r.Height, r.Width);
        if (d <= 0)
        {
            path.AddRectangle(r);
            return path;
        }
        path.AddArc(r.Left, r.Top, d, d, 90, 180);
        path.AddArc(r.Right - d, r.Top, d, d, 270, 180);
        path.CloseFigure();
        return path;
    }

    public static void FillPill(Graphics g, RectangleF r, Color color)
    {
        using var path = PillRectF(r);
        using var brush = new SolidBrush(color);
        g.FillPath(brush, path);
    }

    /// <summary>
    /// A keyboard outline with two rows of keys and a space bar, filling <paramref name="r"/>.
    /// </summary>
    public static void DrawKeyboardIcon(Graphics g, RectangleF r, Color color, float stroke)
    {
        using var pen = new Pen(color, stroke);
        using var brush = new SolidBrush(color);
        float radius = r.Height / 4f;
        using (var outline = new GraphicsPath())
        {
            outline.AddArc(r.Left, r.Top, radius * 2, radius * 2, 180, 90);
            outline.AddArc(r.Right - radius * 2, r.Top, radius * 2, radius * 2, 270, 90);
            outline.AddArc(r.Right - radius * 2, r.Bottom - radius * 2, radius * 2, radius * 2, 0, 90);
            outline.AddArc(r.Left, r.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);
            outline.CloseFigure();
            g.DrawPath(pen, outline);
        }

        float key = stroke;
        float gapX = r.Width / 5f;
        for (int row = 0; row < 2; row++)
        {
            float y = r.Top + r.Height * (row == 0 ? 0.28f : 0.5f) - key / 2f;
            for (int col = 1; col <= 4; col++)
                g.FillRectangle(brush, r.Left + gapX * col - key / 2f, y, key, key);
        }
        float spaceY = r.Top + r.Height * 0.75f;
        g.DrawLine(pen, r.Left + r.Width * 0.3f, spaceY, r.Right - r.Width * 0.3f, spaceY);
    }

    /// <summary>
    /// An × centred in <paramref name="r"/>, a third of its smaller side across.
    /// </summary>
    public static void DrawCloseIcon(Graphics g, RectangleF r, Color color, float stroke)
    {
        float half = Math.Min(r.Width, r.Height) / 6f;
        float cx = r.Left + r.Width / 2f;
        float cy = r.Top + r.Height / 2f;
        using var pen = new Pen(color, stroke) { StartCap = LineCap.Round, EndCap = LineCap.Round };
        g.DrawLine(pen, cx - half, cy - half, cx + half, cy + half);
        g.DrawLine(pen, cx - half, cy + half, cx + half, cy - half);
    }
}
