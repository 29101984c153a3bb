/*
 * A borderless, topmost, pill-shaped toolbar window that paints five sections itself: keys,
 * language, the enable switch, the Unicode/legacy badge and close. It forwards clicks on them to
 * an ApplicationController. RefreshLayout turns design units into pixel rectangles through S.
 * Painting, hover tracking and hit testing all read those rectangles, so layout has to run before
 * any of them. A left press records a screen point. Moving with the button held drags the form
 * once the threshold is passed, and the release either ends the drag or fires the section under
 * the pointer. A short timer clears the pressed highlights, and every move or resize is clamped to
 * the working area of the screen the form is on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SinKey.Forms
{
    public class FloatingToolbar : Form
    {
        // ── Design tokens ────────────────────────────────────────────────────

        private static readonly Color BgColor          = Color.FromArgb(204, 0x47, 0x55, 0x69); // slate-600: #475569
        private static readonly Color BorderColor      = Color.FromArgb( 25, 0xFF, 0xFF, 0xFF); // white/10
        private static readonly Color DividerColor     = Color.FromArgb( 51, 0xFF, 0xFF, 0xFF); // white/20
        private static readonly Color ShadowColor1     = Color.FromArgb( 20, 0x00, 0x00, 0x00);   // black/8  -- warm key shadow
        private static readonly Color ShadowColor2     = Color.FromArgb( 10, 0x00, 0x00, 0x00);   // black/4  -- ambient fill
        private static readonly Color HoverBg          = Color.FromArgb( 30, 0xFF, 0xFF, 0xFF); // white/12
        private static readonly Color HoverCloseBg     = Color.FromArgb( 24, 0x0F, 0x17, 0x2A); // slate-900/10
        private static readonly Color ActiveOverlay    = Color.FromArgb( 18, 0x00, 0x00, 0x00); // black/7

        private static readonly Color PrimaryColor     = Color.FromArgb(0x00, 0x58, 0xBE); // blue-600: #0058BE
        private static readonly Color PrimaryHover     = Color.FromArgb(0x21, 0x70, 0xE4); // blue-500: #2170E4
        private static readonly Color ToggleOffColor   = Color.FromArgb( 71, 0xFF, 0xFF, 0xFF); // white/28
        private static readonly Color ToggleThumbShadow = Color.FromArgb( 51, 0x00, 0x00, 0x00); // black/20

        private static readonly Color TextColor        = Color.White;
        private static readonly Color ShortcutColor    = Color.FromArgb(0xCC, 0xFF, 0xFF, 0xFF); // white/80
        private static readonly Color CloseXIdle       = Color.FromArgb(0x94, 0xA3, 0xB8); // slate-400: #94A3B8
        private static readonly Color CloseXHover      = Color.FromArgb(0x64, 0x74, 0x8B); // slate-500: #64748B
        private static readonly Color LegacyColor       = Color.FromArgb(0xF9, 0x73, 0x16); // orange-500: #F97316
        private static readonly Color LegacyHover       = Color.FromArgb(0xFB, 0x92, 0x3C); // orange-400: #FB923C

        /// <summary>
        /// Pixel distance the pointer must travel from the press point before a drag starts,
        /// measured as a straight-line distance. A move of (2, 2) is about 2.83 and stays a click;
        /// a move of (3, 0) equals 3, is not below the threshold, and starts a drag.
        /// </summary>
        private const int DragThreshold = 3;

        private readonly ApplicationController _controller;

        private bool _keysHover;
        private bool _langHover;
        private bool _toggleHover;
        private bool _modeHover;
        private bool _closeHover;

        /// <summary>
        /// Pressed highlights, set on mouse down for Keys, Mode and Close only. The Language and
        /// Toggle sections never show a pressed state. All three flags are cleared together when
        /// _activeTimer ticks.
        /// </summary>
        private bool _keysActive;
        private bool _modeActive;
        private bool _closeActive;
        private readonly System.Windows.Forms.Timer _activeTimer;

        /// <summary>
        /// Drag state: whether the threshold has been crossed, the press point in screen
        /// coordinates, and the form location at the press. The drag offset is always measured from
        /// these two points.
        /// </summary>
        private bool  _isDragging;
        private Point _mouseDownScreen;
        private Point _windowStart;

        // ── Public API ───────────────────────────────────────────────────────

        private (int width, int height) GetDesiredSize()
        {
            // All sizes are in design units multiplied by S. The width is S(226), so 678 px at 96
            // DPI (scale 3) and 1017 px at 144 DPI (scale 4.5). The height is S(33), so 99 px at
            // 96 DPI; at 144 DPI it is 148.5, which rounds up to 149. The margins match the
            // offsets of _toolbarRect in RefreshLayout.
            int w = (int)Math.Ceiling(S(4)   // left x
                                    + S(214) // content width
                                    + S(8)); // right x

            int h = (int)Math.Ceiling(S(3)   // top y
                                    + S(24)  // content height
                                    + S(6)); // bottom y

            return (Math.Max(w, 100), Math.Max(h, 30)); // clamp to initial minimums
        }

        /// <summary>
        /// Multiplier applied by S to every design unit: 3 at 96 DPI, scaled by the ratio of actual
        /// DPI to 96. Each layout rectangle below is derived from it and goes stale until
        /// RefreshLayout runs after it changes.
        /// </summary>
        private float _uiScale = 3.0f;
        private RectangleF _toolbarRect;
        private RectangleF _keysRect;
        private RectangleF _langRect;
        private RectangleF _toggleRect;
        private RectangleF _modeRect;
        private RectangleF _closeRect;
        /// <summary>
        /// Divider x positions, one per gap between adjacent sections; empty until RefreshLayout
        /// fills in four.
        /// </summary>
        private float[] _dividerXs = Array.Empty<float>();

        public FloatingToolbar(ApplicationController controller)
        {
            _controller = controller;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            AutoScaleMode = AutoScaleMode.Dpi;       // WinForms auto-scales + fires DpiChanged
            AutoScaleDimensions = new SizeF(96f, 96f); // match the form's authored 96-DPI size

            BackColor = Color.FromArgb(0x30, 0x37, 0x41);
            DoubleBuffered = true;

            using (var g = CreateGraphics())
            {
                // For example, 120 DPI gives 3 × 1.25 = 3.75. Setting MinimumSize and MaximumSize
                // to the same value keeps the user and the layout engine from resizing the form.
                _uiScale = 3.0f * (g.DpiX / 96f);
                var (desiredW, desiredH) = GetDesiredSize();
                Size = new Size(desiredW, desiredH);
                MinimumSize = Size;
                MaximumSize = Size;
            }
            SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint,
                true);

            // A 160 ms one-shot: the tick stops the timer and clears every pressed flag, so a
            // quick click shows its highlight for about that long.
            _activeTimer = new System.Windows.Forms.Timer { Interval = 160 };
            _activeTimer.Tick += (_, _) =>
            {
                _activeTimer.Stop();
                _keysActive = false;
                _modeActive = false;
                _closeActive = false;
                Invalidate();
            };

            // The rectangles start empty, so layout must be computed before the first paint or hit
            // test.
            RefreshLayout();

            Shown += (_, _) => PositionAtTopCenter();
            Move += (_, _) => ClampToWorkingArea();
            Resize += (_, _) =>
            {
                RefreshLayout();
                ClampToWorkingArea();
            };
            // The subscription is made only when Form exposes a DpiChanged event at run time;
            // otherwise the scale is fixed at the value read in the constructor.
            if (typeof(Form).GetEvent("DpiChanged") != null) SubscribeDpiChanged();

            PositionAtTopCenter();
        }

        private void SubscribeDpiChanged()
        {
            DpiChanged += (_, e) =>
            {
                // The scale is recomputed from the new DPI, then the layout and the form size are
                // rebuilt from it before repainting.
                _uiScale = 3.0f * (e.DeviceDpiNew / 96f);
                RefreshLayout();
                Invalidate();
                // After a DPI change the toolbar stays on the monitor it was dragged to, kept
                // inside its working area.
                ClampToWorkingArea();
            };
        }

        /// <summary>
        /// Repaints so the switch, language label and mode badge pick up the controller's current
        /// values, which OnPaint reads on every paint; a disposed form is skipped.
        /// </summary>
        public void UpdateState()
        {
            if (!IsDisposed) Invalidate();
        }
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			g.SmoothingMode    = SmoothingMode.AntiAlias;
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode  = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

			// The order matters: the body is filled first, then dividers and section content are
			// drawn over it, and each section's hover or pressed pill lies on top of the body.
			DrawToolbarBody(g);
			DrawDividers(g);
			DrawKeysSection(g);
			DrawLanguageSection(g);
			DrawToggleSection(g);
			DrawModeSection(g);
			DrawCloseSection(g);
		}

        private void DrawToolbarBody(Graphics g)
        {
            using var path = ToolbarDraw.PillRectF(_toolbarRect);
            using var shadowBrush = new SolidBrush(ShadowColor1);
            // The shadow is the same pill shifted down by S(0.7) and filled before the body, so
            // only a thin band below the body stays visible. ResetTransform has to run before the
            // body is drawn, or everything after would be offset too.
            g.TranslateTransform(0f, S(0.7f));
            g.FillPath(shadowBrush, path);
            g.ResetTransform();

            using var bgBrush = new SolidBrush(BgColor);
            g.FillPath(bgBrush, path);

            using var borderPen = new Pen(BorderColor, 1f);
            g.DrawPath(borderPen, path);
        }

        private void DrawDividers(Graphics g)
        {
            // Dividers stop S(4.8) short of the toolbar's top and bottom edges.
            float topY = _toolbarRect.Top + S(4.8f);
            float botY = _toolbarRect.Bottom - S(4.8f);

            using var pen = new Pen(DividerColor, 1f);
            foreach (var x in _dividerXs)
                g.DrawLine(pen, x, topY, x, botY);
        }

        // ── Section: Keys ────────────────────────────────────────────────────

        private void DrawKeysSection(Graphics g)
        {
            if (_keysHover || _keysActive)
                ToolbarDraw.FillPill(g, _keysRect, _keysActive ? ActiveOverlay : HoverBg);

            // The icon is placed from its own height: its top is S(7) below the section top, so
            // within the S(24) section it spans S(7) to S(14).
            float iconW = S(9.5f);
            float iconH = S(7f);
            var iconRect = new RectangleF(
                _keysRect.Left + S(6f),
                _keysRect.Top + iconH,
                iconW, iconH);
            ToolbarDraw.DrawKeyboardIcon(g, iconRect, TextColor, S(1.15f));

            using var font = new Font("Hanken Grotesk", S(6.8f), FontStyle.Regular, GraphicsUnit.Pixel);
            using var brush = new SolidBrush(TextColor);
            using var fmt   = new StringFormat 
            { 
                Alignment = StringAlignment.Near, 
                LineAlignment = StringAlignment.Center, 
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.NoWrap
            };
            
            var textRect = new RectangleF(
                _keysRect.Left + S(19f), _keysRect.Top,
                _keysRect.Width - S(19f), _keysRect.Height);
            // While pressed, the label drops by S(0.35), giving a pushed-in look that ends when
            // the timer clears _keysActive.
            float textY = textRect.Y + (_keysActive ? S(0.35f) : 0f);
            var drawnTextRect = new RectangleF(textRect.X, textY, textRect.Width, textRect.Height);
            g.DrawString("Keys", font, brush, drawnTextRect, fmt);
        }

        // ── Section: Language toggle ──────────────────────────────────────────

        private void DrawLanguageSection(Graphics g)
        {
            if (_langHover)
                ToolbarDraw.FillPill(g, _langRect, HoverBg);

            // The label and font size follow the controller's current mode. The Sinhala label gets
            // the larger S(9) size against S(7.5) for EN.
            bool sinhala = _controller.IsSinhalaMode;
            string label = sinhala ? "සිං" : "EN";
            float  fontSz = sinhala ? S(9f) : S(7.5f);

            using var font  = new Font("Hanken Grotesk", fontSz, FontStyle.Bold, GraphicsUnit.Pixel);
            using var brush = new SolidBrush(TextColor);
            using var fmt   = new StringFormat 
            { 
                Alignment = StringAlignment.Center, 
                LineAlignment = StringAlignment.Center
            };
            g.DrawString(label, font, brush, _langRect, fmt);
        }

        // ── Section: Ctrl+Space toggle switch ────────────────────────────────

        private void DrawToggleSection(Graphics g)
        {
            if (_toggleHover)
                ToolbarDraw.FillPill(g, _toggleRect, HoverBg);

            float switchW  = S(18f);
            float switchH  = S(10f);
            // Centers the track horizontally: with a section width of S(41) and a track of S(18),
            // the track starts S(11.5) from the section's left edge.
            float switchX  = _toggleRect.Left + (_toggleRect.Width  - switchW) / 2f;
            float switchY  = _toggleRect.Top  + S(3f);
            bool  enabled  = _controller.IsEnabled;

            // Track
            using (var path = ToolbarDraw.PillRectF(new RectangleF(switchX, switchY, switchW, switchH)))
            {
                using var trackBrush = new SolidBrush(enabled ? PrimaryColor : ToggleOffColor);
                g.FillPath(trackBrush, path);
            }

            // Thumb
            float thumbSz = S(8f);
            float thumbY  = switchY + S(1f);
            // The S(8) thumb sits S(1) inside the S(10) track on every side. When enabled it
            // touches the right end, at switchX + S(9); when disabled it touches the left end, at
            // switchX + S(1).
            float thumbX  = enabled
                ? switchX + switchW - thumbSz - S(1f)
                : switchX + S(1f);

            using (var thumbBrush = new SolidBrush(Color.White))
                g.FillEllipse(thumbBrush, thumbX, thumbY, thumbSz, thumbSz);
            using (var shadowPen = new Pen(ToggleThumbShadow, S(0.5f)))
                g.DrawEllipse(shadowPen, thumbX, thumbY, thumbSz, thumbSz);

            // Keyboard shortcut hint below the switch
            using var font  = new Font("Inter", S(5.2f), FontStyle.Regular, GraphicsUnit.Pixel);
            using var brush = new SolidBrush(ShortcutColor);
            using var fmt   = new StringFormat 
            { 
                Alignment = StringAlignment.Center, 
                LineAlignment = StringAlignment.Center
            };
            var labelRect = new RectangleF(
                _toggleRect.Left, _toggleRect.Top + S(13f),
                _toggleRect.Width, S(8f));
            g.DrawString("Ctrl+Space", font, brush, labelRect, fmt);
        }

        // ── Section: Unicode / Legacy mode badge ─────────────────────────────

        private void DrawModeSection(Graphics g)
        {
            bool unicode   = _controller.Settings.UseUnicodeMode;
            // The badge is inset S(2) on each side and S(4) from the top, so in the S(51) section
            // it is S(47) wide and S(16) tall.
            float w = _modeRect.Width - S(4f);
            float h = S(16f);
            float x = _modeRect.Left + S(2f);
            float y = _modeRect.Top + S(4f);
            Color fill     = unicode ? PrimaryColor : LegacyColor;
            Color fillHover = unicode ? PrimaryHover : LegacyHover;
            Color drawFill  = (_modeHover || _modeActive) ? fillHover : fill;

            // Drop shadow pill (slightly below main)
            if (unicode)
            {
                using var shadowPath = ToolbarDraw.PillRectF(new RectangleF(x, y + S(0.5f), w, h));
                using var shadowBrush = new SolidBrush(Color.FromArgb(76, PrimaryColor));
                g.FillPath(shadowBrush, shadowPath);
            }

            using (var path = ToolbarDraw.PillRectF(new RectangleF(x, y, w, h)))
            {
                using var fillBrush = new SolidBrush(drawFill);
                g.FillPath(fillBrush, path);
            }

            // While pressed, a dark overlay is laid over the hover color, and the label below
            // shifts down by S(0.35).
            if (_modeActive)
            {
                using var activePath = ToolbarDraw.PillRectF(new RectangleF(x, y, w, h));
                using var activeBrush = new SolidBrush(ActiveOverlay);
                g.FillPath(activeBrush, activePath);
            }

            string label = unicode ? "UNICODE" : "LEGACY";
            using var font  = new Font("Inter", S(5.5f), FontStyle.Bold, GraphicsUnit.Pixel);
            using var brush = new SolidBrush(Color.White);
            using var fmt   = new StringFormat 
            { 
                Alignment = StringAlignment.Center, 
                LineAlignment = StringAlignment.Center
            };
            var textRect = new RectangleF(x, y + (_modeActive ? S(0.35f) : 0f), w, h);
            g.DrawString(label, font, brush, textRect, fmt);
        }

        // ── Section: Close ────────────────────────────────────────────────────

        private void DrawCloseSection(Graphics g)
        {
            if (_closeHover || _closeActive)
                ToolbarDraw.FillPill(g, _closeRect, _closeActive ? ActiveOverlay : HoverCloseBg);

            // The X color follows hover only; a press changes the background pill but not the icon
            // color.
            Color drawColor = _closeHover ? CloseXHover : CloseXIdle;
            ToolbarDraw.DrawCloseIcon(g, _closeRect, drawColor, S(1.3f));
        }

        // ── Mouse handling ────────────────────────────────────────────────────

        enum ToolbarAction { None, Keys, Language, Toggle, Mode, Close }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press inside the toolbar pill counts. A press outside it returns before
            // the press point is stored.
            if (e.Button != MouseButtons.Left) return;
            if (!_toolbarRect.Contains(e.Location)) return;

            // Only these three sections get a pressed flash. Every other result, None included,
            // falls through to recording the press point.
            switch (HitTest(e.Location))
            {
                case ToolbarAction.Keys:  _keysActive  = true; Invalidate(); _activeTimer.Start(); break;
                case ToolbarAction.Mode:  _modeActive  = true; Invalidate(); _activeTimer.Start(); break;
                case ToolbarAction.Close: _closeActive = true; Invalidate(); _activeTimer.Start(); break;
            }

            // The press point is stored in screen coordinates, because the form moves during the
            // drag and client coordinates would shift along with it. A press on a button stores it
            // too, so a small move while the button is held stays a click.
            _isDragging    = false;
            _mouseDownScreen = PointToScreen(e.Location);
            _windowStart     = Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            bool oldKeys   = _keysHover;
            bool oldLang   = _langHover;
            bool oldToggle = _toggleHover;
            bool oldMode   = _modeHover;
            bool oldClose  = _closeHover;

            // The sections do not overlap, so at most one hover flag is true at a time.
            _keysHover   = _keysRect.Contains(e.Location);
            _langHover   = _langRect.Contains(e.Location);
            _toggleHover = _toggleRect.Contains(e.Location);
            _modeHover   = _modeRect.Contains(e.Location);
            _closeHover  = _closeRect.Contains(e.Location);

            bool hovering = _keysHover || _langHover || _toggleHover || _modeHover || _closeHover;
            Cursor = hovering ? Cursors.Hand : Cursors.Default;

            // Repaints only when some hover flag changed, so plain movement within one section
            // causes no redraw.
            if (oldKeys != _keysHover || oldLang != _langHover || oldToggle != _toggleHover ||
                oldMode != _modeHover || oldClose != _closeHover)
                Invalidate();

            // Windows Forms captures the mouse on a button press. Capture therefore shows that a
            // button is still held, and without it this is only a hover update. Only the left
            // button records a press point, so only it drags.
            if (!Capture || e.Button != MouseButtons.Left) return;

            var cur = PointToScreen(e.Location);
            int dx  = cur.X - _mouseDownScreen.X;
            int dy  = cur.Y - _mouseDownScreen.Y;

            // The threshold is checked only before the drag begins. Once _isDragging is set, every
            // move repositions the form, even one that returns near the press point.
            if (!_isDragging && Math.Sqrt(dx * dx + dy * dy) < DragThreshold) return;

            _isDragging = true;
            // The new location is the start location plus the total offset from the press point,
            // not a per-event step, so rounding errors do not build up. For example, a start of
            // (600, 0) and a pointer moved (+50, +20) gives (650, 20) before clamping.
            Location    = new Point(_windowStart.X + dx, _windowStart.Y + dy);
            ClampToWorkingArea();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing capture here stops further move events from dragging the form. A non-left
            // button release is ignored.
            if (Capture)
                Capture = false;
            if (e.Button != MouseButtons.Left)
                return;

            // A release that ends a drag returns here, so dragging that began on a button never
            // fires its action.
            if (_isDragging) { _isDragging = false; return; }

            // The hit test uses the release point, not the press point, so pressing one section
            // and releasing over another fires the second one.
            switch (HitTest(e.Location))
            {
                case ToolbarAction.Keys:
                    SafeCall(() => _controller.ShowKeyMap());
                    break;
                case ToolbarAction.Language:
                    // The repaint runs inside the guarded call, after the controller call. If the
                    // controller throws, the repaint is skipped along with it.
                    SafeCall(() => { _controller.ToggleSinhalaMode(); Invalidate(); });
                    break;
                case ToolbarAction.Toggle:
                    SafeCall(() => { _controller.ToggleEnabled(); Invalidate(); });
                    break;
                case ToolbarAction.Mode:
                    SafeCall(() => { _controller.ToggleUnicodeMode(); Invalidate(); });
                    break;
                case ToolbarAction.Close:
                    // Close only hides the form, so it stays allocated with its state intact and
                    // can be shown again.
                    Hide();
                    break;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var p = base.CreateParams;
                p.ExStyle |= 0x00000080; // WS_EX_TOOLWINDOW — hides from Alt+Tab
                return p;
            }
        }

        // ── Private helpers ───────────────────────────────────────────────────

        private ToolbarAction HitTest(Point point)
        {
            // The section rectangles sit side by side with gaps between them, so at most one can
            // match. A point in a divider gap returns None, so a press there fires nothing and can
            // only start a drag.
            if (_keysRect.Contains(point))   return ToolbarAction.Keys;
            if (_langRect.Contains(point))   return ToolbarAction.Language;
            if (_toggleRect.Contains(point)) return ToolbarAction.Toggle;
            if (_modeRect.Contains(point))   return ToolbarAction.Mode;
            if (_closeRect.Contains(point))  return ToolbarAction.Close;
            return ToolbarAction.None;
        }
		
        private void RefreshLayout()
        {
            // Layout segments scaled by UI scale factor:
            _toolbarRect = new RectangleF(S(4f), S(3f), S(214f), S(24f));

            float x = _toolbarRect.Left + S(6f);
            float sectionTop = _toolbarRect.Top;
            float sectionHeight = _toolbarRect.Height;

            _keysRect = new RectangleF(x, sectionTop, S(38.5f), sectionHeight);
            x += S(38.5f);
            float dv1 = x + S(4.25f);
            x += S(8.5f);

            _langRect = new RectangleF(x, sectionTop, S(20f), sectionHeight);
            x += S(20f);
            float dv2 = x + S(4.25f);
            x += S(8.5f);

            _toggleRect = new RectangleF(x, sectionTop, S(41f), sectionHeight);
            x += S(41f);
            float dv3 = x + S(4.25f);
            x += S(8.5f);

            _modeRect = new RectangleF(x, sectionTop, S(51f), sectionHeight);
            x += S(51f);
            float dv4 = x + S(4.25f);
            x += S(8.5f);

            _closeRect = new RectangleF(x, sectionTop, S(17.5f), sectionHeight);

            _dividerXs = new[] { dv1, dv2, dv3, dv4 };

            var (desiredW, desiredH) = GetDesiredSize();
            // Setting Size here raises Resize, which calls RefreshLayout again; the second call
            // finds the sizes already equal, so there is no loop. Clearing MaximumSize first
            // removes the old upper bound so a larger new Size is not clamped back down before the
            // bounds are pinned again.
            if (Width != desiredW || Height != desiredH)
            {
                MaximumSize = new Size(0, 0);
                Size = new Size(desiredW, desiredH);
                MinimumSize = Size;
                MaximumSize = Size;
            }

            using (var path = ToolbarDraw.PillRectF(_toolbarRect))
            {
                // The previous region is disposed before it is replaced. The form is clipped to
                // the pill shape, so pixels outside the pill are neither drawn nor hit.
                Region?.Dispose();
                Region = new Region(path);
            }
        }

        private void PositionAtTopCenter()
        {
            // Prefers the primary screen's working area and falls back to the screen under the
            // cursor when there is no primary screen.
            var area = Screen.PrimaryScreen?.WorkingArea
                    ?? Screen.FromPoint(Cursor.Position).WorkingArea;

            // Centers horizontally at the top edge: with a 1920-wide area starting at 0 and a
            // width of 678, Left is (1920 − 678) / 2 = 621.
            Location = new Point(
                area.Left + (area.Width - Width) / 2,
                area.Top);
            ClampToWorkingArea();
        }

        private void ClampToWorkingArea()
        {
            // Skipped while the form has no size, so the bounds arithmetic below never runs on
            // zero or negative dimensions.
            if (Width <= 0 || Height <= 0) return;
            // The screen is chosen from the top-left corner, so the form is held on whichever
            // monitor that corner is on.
            var area = Screen.FromPoint(Location).WorkingArea;
            // This keeps a 4 px margin on the left, right and bottom but none at the top. Math.Min
            // is applied last, so when the form is wider than the area the right-hand bound wins.
            int x = Math.Min(Math.Max(Left, area.Left + 4), area.Right - Width - 4);
            int y = Math.Min(Math.Max(Top, area.Top),         area.Bottom - Height - 4);
            // Location is assigned only when it changes. The Move event this raises calls back
            // into this method, finds nothing to change, and stops there.
            if (x != Left || y != Top) Location = new Point(x, y);
        }

		/// <summary>
		/// Converts design units to pixels; for example, S(214) at scale 3 is 642.
		/// </summary>
		private float S(float value) => value * _uiScale;

        private static void SafeCall(Action action)
        {
            // Any exception from the wrapped controller call is discarded, so a failing action
            // leaves the toolbar running with no visible sign of the failure.
            try { action(); } catch { /* swallow — UI must stay alive */ }
        }
    }
}
