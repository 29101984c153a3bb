/*
 * Paints a clickable toolbar button that shows the Sinhala/English state as centred bold text.
 * Setting IsSinhala repaints only when the value changes, and painting picks both the text and the
 * font family from that flag, drawn over a hover glow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SinKey.Forms
{
    // Shows the current output-language state ("සිං" for Sinhala, "EN" for
    // English) as near-black text. Hover fades in a subtle alpha-10 neutral
    // overlay.
    internal sealed class ToolbarLanguageButton : ToolbarClickableControl
    {
        private bool _isSinhala = true;

        public bool IsSinhala
        {
            get => _isSinhala;
            set
            {
                if (_isSinhala == value)
                {
                    return;
                }

                _isSinhala = value;
                Invalidate();
            }
        }

        public ToolbarLanguageButton(float dpi) : base(dpi) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (HoverAnim.Current > 0)
            {
                using var glow = new SolidBrush(Color.FromArgb((int)(10 * HoverAnim.Current), 0, 0, 0));
                using var gp = ToolbarDraw.RoundedRect(new Rectangle(S(2), S(2), Width - S(4), Height - S(4)), (Height - S(4)) / 2);
                g.FillPath(glow, gp);
            }

            string text = _isSinhala ? "සිං" : "EN";
            string fontName = _isSinhala ? "Nirmala UI" : "Segoe UI";
            // Both branches give 10, so only the font family differs between the two states.
            float fontSize = _isSinhala ? 10f : 10f;

            // At scale 1.5, S(3) is Math.Round(4.5), which rounds to even as 4. The text rect is
            // then inset 4 px per side and is 8 px narrower than the control.
            Rectangle rect = new(S(3), 0, Width - S(6), Height);
            using var font = ToolbarDraw.CreateFittedFont(g, text, fontName, Sf(fontSize), FontStyle.Bold, rect, Sf(7f));
            TextRenderer.DrawText(g, text, font, rect, Color.FromArgb(17, 24, 39),
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPadding);
        }
    }
}
