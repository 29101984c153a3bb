using System;
using System.Drawing;
using System.Windows.Forms;

namespace SinKey.Forms
{
    // Shared base for toolbar custom controls that need a hover fade and
    // a click event.
    internal abstract class ToolbarClickableControl : UserControl
    {
        /// <summary>
        /// Scale factor applied by S and Sf; 1.0 draws at the base sizes, 1.5 makes S(10) come out
        /// as 15.
        /// </summary>
        protected readonly float Dpi;
        protected bool Hover;
        /// <summary>
        /// Declared with new, so it hides the inherited Control.Click; subscribers to this event
        /// receive only OnMouseClick, not other click sources.
        /// </summary>
        public event EventHandler? Click;
        protected Animator HoverAnim;
        private System.Windows.Forms.Timer _animTimer;

        protected ToolbarClickableControl(float dpi)
        {
            Dpi = dpi;
            HoverAnim = new Animator(0f, 0.2f);
            // 16 ms gives about 60 ticks per second; the timer stops itself once HoverAnim reports
            // it has settled.
            _animTimer = new System.Windows.Forms.Timer { Interval = 16 };
            _animTimer.Tick += (s, e) =>
            {
                // Update returns false once within 0.01 of the target, so the timer never keeps
                // running on an idle control.
                if (HoverAnim.Update()) Invalidate(); else _animTimer.Stop();
            };
            // UserControl doesn't have the right default cursor on its own.
            Cursor = Cursors.Hand;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            // Owner-drawn, double-buffered painting with a transparent background.
            SetStyle(ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.OptimizedDoubleBuffer
                   | ControlStyles.UserPaint
                   | ControlStyles.SupportsTransparentBackColor, true);

            // MouseEnter fires after Windows determines the pointer is
            // within the control rect. MouseLeave is the mirror.
            MouseEnter += (s, e) => { Hover = true; HoverAnim.SetTarget(1f); _animTimer.Start(); };
            // Start is called on enter and on leave, so a reversal mid-fade continues from the
            // current value instead of jumping.
            MouseLeave += (s, e) => { Hover = false; HoverAnim.SetTarget(0f); _animTimer.Start(); };
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is no child control, so disposing the control does not stop it.
            if (disposing) _animTimer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Click?.Invoke(this, e);
        }

        /// <summary>
        /// Rounds to the nearest whole pixel: S(13) at 1.25 gives 16.25, which becomes 16.
        /// </summary>
        protected int S(int value) => (int)Math.Round(value * Dpi);
        protected float Sf(float value) => value * Dpi;
    }
}
