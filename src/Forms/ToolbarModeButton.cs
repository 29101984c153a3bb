/*
 * Paints a clickable pill that shows UNICODE or LEGACY on the caller-supplied colour for the
 * current state, and setting IsUnicode repaints only on a change. Each paint first lays five
 * widening translucent copies of the pill beneath it as a glow, shifted slightly down, then draws
 * the solid pill and white fitted text. Hovering raises the glow alpha by up to half.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SinKey.Forms
{
    // Pill that shows the current output encoding (Unicode vs Legacy).
    // Unicode and Legacy are mutually exclusive, so the indicator is always
    // visible. The pill colour for each state is supplied by the caller.
    internal sealed class ToolbarModeButton : ToolbarClickableControl
    {
        private readonly Color _unicodeColor;
        private readonly Color _legacyColor;
        private bool _isUnicode = true;

        public bool IsUnicode
        {
            get => _isUnicode;
            set
            {
                if (_isUnicode == value)
                {
                    return;
                }

                _isUnicode = value;
                Invalidate();
            }
        }

        public ToolbarModeButton(float dpi, Color unicodeColor, Color legacyColor) : base(dpi)
        {
            _unicodeColor = unicodeColor;
            _legacyColor = legacyColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int pHeight = S(24);
            int pWidth = S(84);
            int pLeft = S(8);
            // The pill has a fixed scaled size and is anchored S(8) from the left; only its
            // vertical position follows the control's height.
            int pTop = (Height - pHeight) / 2;
            Rectangle pillRect = new(pLeft, pTop, pWidth, pHeight);

            Color accent = _isUnicode ? _unicodeColor : _legacyColor;

            float hoverBoost = 1f + 0.5f * HoverAnim.Current;

            // Stepped glow - concentric rounded rects with falling alpha,
            // stronger while hovered.
            for (int i = 0; i < 5; i++)
            {
                int spread = S(i);
                // The integer product is divided by 255 before the hover factor, so the accent's
                // alpha scales each ring. An opaque accent with no hover gives 30, 24, 18, 12 and
                // 6 for i = 0 to 4, and full hover multiplies by 1.5, so i = 0 reaches 45.
                int alpha = (int)((30 - i * 6) * accent.A / 255 * hoverBoost);
                if (alpha < 0) alpha = 0;
                // Each ring grows by spread on every side and is shifted down by S(2), so the glow
                // reads heavier beneath the pill.
                var glow = new Rectangle(
                    pillRect.X - spread,
                    pillRect.Y - spread + S(2),
                    pillRect.Width + spread * 2,
                    pillRect.Height + spread * 2);
                using (var glowBrush = new SolidBrush(Color.FromArgb(alpha, accent.R, accent.G, accent.B)))
                {
                    // The corner radius is half the ring's height, which keeps every ring fully
                    // rounded at both ends.
                    using (var path = ToolbarDraw.RoundedRect(glow, (pHeight + spread * 2) / 2))
                    {
                        g.FillPath(glowBrush, path);
                    }
                }
            }

            using (var pillBrush = new SolidBrush(accent))
            using (var path = ToolbarDraw.RoundedRect(pillRect, pHeight / 2))
            {
                g.FillPath(pillBrush, path);
            }

            string text = _isUnicode ? "UNICODE" : "LEGACY";
            using (var font = ToolbarDraw.CreateFittedFont(g, text, "Segoe UI", Sf(8f), FontStyle.Bold, pillRect, Sf(6f)))
            {
                TextRenderer.DrawText(g, text, font, pillRect, Color.White,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
            }
        }
    }
}
