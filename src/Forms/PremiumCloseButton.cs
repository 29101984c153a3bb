using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SinKey.Forms;

/// <summary>
/// A round close button with an ×: a faint grey disc that turns red under the mouse. Click is the
/// ordinary Control.Click.
/// </summary>
public class PremiumCloseButton : Control
{
    private static readonly Color IdleFill = Color.FromArgb(36, 120, 128, 140);
    private static readonly Color HoverFill = Color.FromArgb(232, 17, 35);
    private static readonly Color IdleGlyph = Color.FromArgb(110, 118, 130);

    private readonly float _dpiScale;
    private bool _hover;

    public PremiumCloseButton(float dpiScale)
    {
        _dpiScale = dpiScale;
        Cursor = Cursors.Hand;
        SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
                 ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        BackColor = Color.Transparent;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        _hover = true;
        Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        _hover = false;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        var circle = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
        using (var fill = new SolidBrush(_hover ? HoverFill : IdleFill))
            g.FillEllipse(fill, circle);

        // The × spans a third of the button, with strokes that thicken with the DPI scale.
        ToolbarDraw.DrawCloseIcon(g, circle, _hover ? Color.White : IdleGlyph, 1.6f * _dpiScale);
    }
}
