/*
 * Paints a clickable toolbar button with a drawn keyboard glyph and a bold "Keys" label. The base
 * class supplies the hover animation, the click event and the DPI scaling through S and Sf, and
 * this class overrides only painting. Each paint draws, in order: a hover glow whose alpha follows
 * the hover animation, then the key fill and outline, then an eight-dot grid, and last the label,
 * fitted to the space right of the key.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SinKey.Forms
{
    // Keyboard icon + "Keys" label, drawn in muted grey.
    internal sealed class ToolbarKeysButton : ToolbarClickableControl
    {
        public ToolbarKeysButton(float dpi) : base(dpi) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int height = Height;
            int width = Width;
            int keyLeft = S(10);

            // Hover glow - matches ToolbarLanguageButton.
            if (HoverAnim.Current > 0)
            {
                // Alpha runs from 0 to 10 as HoverAnim.Current goes from 0 to 1, so at 0.5 it is
                // 5.
                using var glow = new SolidBrush(Color.FromArgb((int)(10 * HoverAnim.Current), 0, 0, 0));
                using var gp = ToolbarDraw.RoundedRect(new Rectangle(S(2), S(2), width - S(4), height - S(4)), (height - S(4)) / 2);
                g.FillPath(glow, gp);
            }

            // Keyboard glyph: rounded key outline with a 2x4 dot matrix, approximating the standard keyboard icon.
            Rectangle key = new(keyLeft, (height - S(13)) / 2, S(16), S(13));
            using (var fill = new SolidBrush(Color.FromArgb(22, 93, 101, 110)))
            using (var outline = ToolbarDraw.RoundedRect(key, S(3)))
            {
                g.FillPath(fill, outline);
            }
            // Width and height shrink by one so the 1px stroke's right and bottom edges land on
            // the filled key rather than past it.
            using (var pen = new Pen(Color.FromArgb(130, 99, 108, 116), 1f))
            using (var outline = ToolbarDraw.RoundedRect(new Rectangle(key.X, key.Y, key.Width - 1, key.Height - 1), S(3)))
            {
                g.DrawPath(pen, outline);
            }
            using (var dot = new SolidBrush(Color.FromArgb(150, 90, 99, 108)))
            {
                for (int r = 0; r < 2; r++)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        // Dots sit S(3) apart, starting S(2) in and S(4) down; at scale 1 the
                        // columns fall at x offsets 2, 5, 8 and 11 inside the 16-wide key.
                        g.FillEllipse(dot, key.X + S(2) + c * S(3), key.Y + S(4) + r * S(3), S(1), S(1));
                    }
                }
            }

            // Label starts 6 units right of the key and keeps a 12-unit allowance, since the key
            // begins at keyLeft = S(10).
            Rectangle labelRect = new(key.Right + S(6), 0, width - key.Right - S(12), height);
            using var font = ToolbarDraw.CreateFittedFont(g, "Keys", "Segoe UI", Sf(8.2f), FontStyle.Bold, labelRect, Sf(6.2f));
            TextRenderer.DrawText(g, "Keys", font, labelRect, Color.FromArgb(75, 85, 99),
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
        }
    }
}
