/*
 * Paints a self-contained on/off switch: a grey track with a white knob, the word ON or OFF, and a
 * Ctrl+Space hint. It keeps its own DPI scaling and animation timer instead of using the toolbar
 * base class. A click flips IsOn and then raises Toggled, while setting IsOn from code starts the
 * slide without raising it. The timer moves _position (0 off, 1 on), which OnPaint turns into the
 * knob's x.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SinKey.Forms
{
    // Power toggle: a grey pill track with a 14dp white knob that slides
    // left/right. The ON/OFF word sits to the right with a small
    // Ctrl+Space hint below.
    internal sealed class ToolbarPowerToggle : UserControl
    {
        private readonly float _dpi;
        private readonly System.Windows.Forms.Timer _anim;
        private bool _isOn = true;
        /// <summary>
        /// Starts at 1 to match _isOn = true, so the first paint shows the knob on the right
        /// without animating.
        /// </summary>
        private float _position = 1f;

        public event Action<bool>? Toggled;

        public bool IsOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value)
                {
                    return;
                }

                _isOn = value;
                _anim.Start();
                Invalidate();
            }
        }

        public ToolbarPowerToggle(float dpi)
        {
            _dpi = dpi;
            Cursor = Cursors.Hand;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                   | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);

            _anim = new System.Windows.Forms.Timer { Interval = 14 };
            _anim.Tick += (_, _) =>
            {
                float target = _isOn ? 1f : 0f;
                // Moves a fixed 0.12 per 14 ms tick; from 0 toward on it reaches about 0.96 after
                // eight ticks and is clamped to 1 on the ninth, roughly 126 ms in all.
                float step = _position < target ? +0.12f : -0.12f;
                _position = Math.Max(0f, Math.Min(1f, _position + step));
                // Step direction is re-read each tick, so flipping IsOn mid-slide reverses the
                // knob from wherever it is; the clamp and this snap together land it exactly on 0
                // or 1.
                if (Math.Abs(_position - target) < 0.02f)
                {
                    _position = target;
                    _anim.Stop();
                }

                Invalidate();
            };

            Click += (_, _) =>
            {
                // Toggled fires after IsOn is set, so handlers read the new state and the slide
                // has already started.
                IsOn = !IsOn;
                Toggled?.Invoke(IsOn);
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int pHeight = S(18);
            int pWidth = S(32);
            int pLeft = S(10);
            int pTop = (Height - pHeight) / 2;

            Rectangle pillRect = new(pLeft, pTop, pWidth, pHeight);
            using (var track = new SolidBrush(Color.FromArgb(229, 229, 229)))
            using (var path = ToolbarDraw.RoundedRect(pillRect, pHeight / 2))
            {
                g.FillPath(track, path);
            }

            int knobSize = S(14);
            // Knob travel is the track width minus the knob and both S(2) margins: at scale 1 that
            // is 32 - 14 - 4 = 14, so x runs from 12 to 26.
            float knobX = pLeft + S(2) + _position * (pWidth - knobSize - S(4));
            RectangleF knobRect = new(knobX, pTop + S(2), knobSize, knobSize);
            using (var shadow = new SolidBrush(Color.FromArgb(45, 0, 0, 0)))
            {
                g.FillEllipse(shadow, knobRect.X, knobRect.Y + Sf(1f), knobRect.Width, knobRect.Height);
            }

            using (var knob = new SolidBrush(Color.White))
            {
                g.FillEllipse(knob, knobRect);
            }

            // Word + chord-hint: right of the pill, vertically centered as a pair.
            int textLeft = pillRect.Right + S(6);
            int textWidth = Width - textLeft;

            // The word takes S(6) to S(18) and the hint S(18) to S(28), stacked with no gap, so at
            // scale 1 the pair spans rows 6 to 28.
            Rectangle wordRect = new(textLeft, S(6), textWidth, S(12));
            Rectangle hintRect = new(textLeft, S(18), textWidth, S(10));

            using (var wordFont = ToolbarDraw.CreateFittedFont(g, _isOn ? "ON" : "OFF", "Segoe UI", Sf(8f), FontStyle.Bold, wordRect, Sf(6f)))
            using (var hintFont = ToolbarDraw.CreateFittedFont(g, "Ctrl+Space", "Segoe UI", Sf(5.5f), FontStyle.Bold, hintRect, Sf(4.4f)))
            {
                TextRenderer.DrawText(g, _isOn ? "ON" : "OFF", wordFont, wordRect, Color.FromArgb(17, 24, 39),
                    TextFormatFlags.Top | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
                TextRenderer.DrawText(g, "Ctrl+Space", hintFont, hintRect, Color.FromArgb(156, 163, 175),
                    TextFormatFlags.Top | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
            }
        }

        private int S(int value) => (int)Math.Round(value * _dpi);
        private float Sf(float value) => value * _dpi;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _anim.Stop();
                _anim.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
