/*
 * Builds a borderless, draggable reference window whose tabs list Sinhala typing data held in
 * memory: Singlish-to-Sinhala mappings, keyboard rows, sample Unicode characters, legacy fonts and
 * shortcuts, plus a fixed help text. The constructor fills the entry lists first, then builds the
 * controls, binds the selected tab and applies the theme, and each step relies on the one before
 * it. Typing in the search box restarts a short timer, and only when the timer fires is the
 * selected tab refilled with entries that contain the query. Switching tabs refills the newly
 * shown grid the same way. The Copy button puts a cell of the selected row on the clipboard.
 * Sizes, fonts and positions go through Scale or ScaleF so the layout grows with the screen DPI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SinKey.Forms;

/// <summary>
/// Tab titles act as keys. The same strings appear in AddTab, BindCurrentTab and CurrentGrid, so
/// renaming a tab means changing all three places, or its grid stops being filled and copied from.
/// </summary>
public sealed class VirtualKeyboardForm : Form
{
    /// <summary>
    /// Ratio of the screen's horizontal DPI to 96, never below 1. It is set once in the constructor
    /// and read by Scale and ScaleF.
    /// </summary>
    private readonly float _dpiScale;
    private readonly List<SimpleEntry> _shortcutEntries = [];
    private Panel _headerPanel;
    private PremiumCloseButton _btnClose;
    private Label _titleLabel;
    private Label _subtitleLabel;
    private Label _searchLabel;
    private Label _themeLabel;
    private Panel _toolbarPanel;
    private TextBox _searchTextBox;
    private ComboBox _themeComboBox;
    private Button _copyCharacterButton;
    private Label _statusLabel;
    private TabControl _tabControl;
    private DataGridView _mappingGrid;
    private DataGridView _keyboardGrid;
    private DataGridView _unicodeGrid;
    private DataGridView _legacyGrid;
    private DataGridView _shortcutsGrid;
    private RichTextBox _helpBox;
    /// <summary>
    /// True from a left-button press on the header, title or subtitle until the button is released.
    /// All three controls share this one flag.
    /// </summary>
    private bool _dragging;
    private Point _dragOffset;
    private System.Windows.Forms.Timer _searchDebounceTimer;
    /// <summary>
    /// Set by ApplyTheme and read by Header_Paint, so the header's bottom line follows the current
    /// theme.
    /// </summary>
    private Color _headerBorderColor;
    private readonly List<MappingEntry> _mappingEntries = [];
    private readonly List<SimpleEntry> _keyboardEntries = [];
    private readonly List<SimpleEntry> _unicodeEntries = [];
    private readonly List<SimpleEntry> _legacyEntries = [];

    public VirtualKeyboardForm()
    {
        // The scale must be known before InitializeComponent, since every size there goes through
        // Scale. For example, 144 DPI gives 1.5, so Scale(1020) becomes 1530, and at 96 DPI or
        // below the factor stays at 1.
        using (var g = CreateGraphics()) _dpiScale = Math.Max(1f, g.DpiX / 96f);
        InitializeData();
        InitializeComponent();
        BindAllData();
        ApplyTheme();
    }

    private void InitializeData()
    {
        // The "Singlish" column is display text. Entries such as "ka / ca" list alternatives in
        // one cell, and search matches that literal text. The conjunct samples put U+200D (zero
        // width joiner) after the hal form so the following letter joins it.
        _mappingEntries.AddRange(new[]
        {
            new MappingEntry("a", "අ", "vowel"),
            new MappingEntry("aa", "ආ", "vowel"),
            new MappingEntry("ae", "ඇ", "vowel"),
            new MappingEntry("aee", "ඈ", "vowel"),
            new MappingEntry("i", "ඉ", "vowel"),
            new MappingEntry("ii", "ඊ", "vowel"),
            new MappingEntry("u", "උ", "vowel"),
            new MappingEntry("uu", "ඌ", "vowel"),
            new MappingEntry("ERU", "ඍ", "vocalic vowel"),
            new MappingEntry("ERU'", "ඎ", "vocalic vowel"),
            new MappingEntry("IRU", "ඏ", "vocalic vowel"),
            new MappingEntry("IRU'", "ඐ", "vocalic vowel"),
            new MappingEntry("e", "එ", "vowel"),
            new MappingEntry("ee", "ඒ", "vowel"),
            new MappingEntry("ai", "ඓ", "vowel"),
            new MappingEntry("o", "ඔ", "vowel"),
            new MappingEntry("oo", "ඕ", "vowel"),
            new MappingEntry("au", "ඖ", "vowel"),
            new MappingEntry("x", "ං", "anusvara"),
            new MappingEntry("X", "ඃ", "visarga"),
            new MappingEntry("ka / ca", "ක", "consonant"),
            new MappingEntry("Ka", "ඛ", "consonant"),
            new MappingEntry("ga", "ග", "consonant"),
            new MappingEntry("Ga", "ඝ", "consonant"),
            new MappingEntry("ga'", "ඟ", "consonant"),
            new MappingEntry("cha", "ච", "consonant"),
            new MappingEntry("CHa", "ඡ", "consonant"),
            new MappingEntry("ja", "ජ", "consonant"),
            new MappingEntry("ngja'", "ඣ", "consonant"),
            new MappingEntry("ja'", "ඦ", "consonant"),
            new MappingEntry("ta", "ට", "retroflex"),
            new MappingEntry("Ta", "ඨ", "retroflex"),
            new MappingEntry("da", "ඩ", "retroflex"),
            new MappingEntry("Da", "ඪ", "retroflex"),
            new MappingEntry("da'", "ඬ", "retroflex"),
            new MappingEntry("tha", "ත", "dental"),
            new MappingEntry("THa", "ථ", "dental"),
            new MappingEntry("dha", "ද", "dental"),
            new MappingEntry("DHa", "ධ", "dental"),
            new MappingEntry("dha'", "ඳ", "dental"),
            new MappingEntry("na", "න", "consonant"),
            new MappingEntry("Na", "ණ", "consonant"),
            new MappingEntry("pa", "ප", "consonant"),
            new MappingEntry("Pa", "ඵ", "consonant"),
            new MappingEntry("ba", "බ", "consonant"),
            new MappingEntry("Ba", "භ", "consonant"),
            new MappingEntry("ba'", "ඹ", "consonant"),
            new MappingEntry("ma", "ම", "consonant"),
            new MappingEntry("ya", "ය", "consonant"),
            new MappingEntry("ra", "ර", "consonant"),
            new MappingEntry("la", "ල", "consonant"),
            new MappingEntry("La", "ළ", "consonant"),
            new MappingEntry("Lu", "ළු", "special syllable"),
            new MappingEntry("dhu", "දු", "special syllable"),
            new MappingEntry("wa / va", "ව", "consonant"),
            new MappingEntry("sha", "ශ", "consonant"),
            new MappingEntry("SHa", "ෂ", "consonant"),
            new MappingEntry("sa", "ස", "consonant"),
            new MappingEntry("ha", "හ", "consonant"),
            new MappingEntry("ngja", "ඤ", "consonant"),
            new MappingEntry("NGJa", "ඥ", "consonant"),
            new MappingEntry("Z", "ඞ", "consonant"),
            new MappingEntry("fa", "ෆ", "loan consonant"),
            new MappingEntry("k", "ක්", "hal form sample"),
            new MappingEntry("kri", "ක්\u200Dරි", "conjunct example"),
            new MappingEntry("kra", "ක්\u200Dර", "conjunct example"),
            new MappingEntry("kya", "ක්\u200Dය", "conjunct example"),
            new MappingEntry("mta", "මට", "autocorrect example"),
            new MappingEntry("kohmd", "කොහොමද", "autocorrect example")
        });

        // Keyboard, Unicode, legacy and shortcut rows are two-column SimpleEntry pairs; Left fills
        // the first grid column and Right the second.
        _keyboardEntries.AddRange(new[]
        {
            new SimpleEntry("Top Row (Q-W-E-R-T-Y)", "ක, ව, එ, ර, ට, ය"),
            new SimpleEntry("Home Row (A-S-D-F-G-H)", "අ, ස, ද, ෆ, ග, හ"),
            new SimpleEntry("Bottom Row (Z-X-C-V-B-N)", "z-based combos, ං, ච, ව, බ, න"),
            new SimpleEntry("Shift Keys", "aspirated letters and special variants"),
            new SimpleEntry("Space / Enter", "finalize current transliteration"),
            new SimpleEntry("Backspace", "buffer delete (configurable)")
        });

        _unicodeEntries.AddRange(new[]
        {
            new SimpleEntry("ආයුබෝවන්", "Common greeting"),
            new SimpleEntry("අ", "Sinhala vowel letter A"),
            new SimpleEntry("ක", "Sinhala consonant KA"),
            new SimpleEntry("ං", "Anusvara"),
            new SimpleEntry("ඃ", "Visarga"),
            new SimpleEntry("්", "Hal kirima (virama)"),
            new SimpleEntry("ර්", "Rakaaranshaya sample"),
            new SimpleEntry("ශ්\u200Dර", "Conjunct sample")
        });

        _legacyEntries.AddRange(new[]
        {
            new SimpleEntry("FMAbhaya", "Best compatibility for old Office docs"),
            new SimpleEntry("FMDerana", "Legacy print workflows"),
            new SimpleEntry("Malithi Web", "Older websites and templates"),
            new SimpleEntry("Unicode", "Recommended for modern systems"),
            new SimpleEntry("Tip", "Use Unicode unless a document requires legacy fonts")
        });
        _shortcutEntries.AddRange(new[]
        {
            new SimpleEntry("Ctrl + Space", "Enable or disable SinKey"),
            new SimpleEntry("Insert", "Toggle Sinhala / English mode"),
            new SimpleEntry("Ctrl + Shift + C", "Clear internal input buffer"),
            new SimpleEntry("Space or Enter", "Commit current Sinhala conversion"),
            new SimpleEntry("Esc", "Close suggestions"),
            new SimpleEntry("Number 1-9", "Pick suggestion from popup list")
        });
    }

    /// <summary>
    /// The requested size is 1020×700 scaled, capped to the working area of the screen under the
    /// cursor less a margin, with the caps floored at 720×460. At scale 1 on a 1366×728 working
    /// area, the caps are 1326 and 672, so the form opens at 1020×672 with a minimum size of
    /// 760×500.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        Text = "SinKey - Key Mapping";
        Icon = AppAssets.GetAppIcon();
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.None;
        KeyPreview = true;
        var workingArea = Screen.FromPoint(Cursor.Position).WorkingArea;
        var desiredSize = new Size(Scale(1020), Scale(700));
        var maxWidth = Math.Max(Scale(720), workingArea.Width - Scale(40));
        var maxHeight = Math.Max(Scale(460), workingArea.Height - Scale(56));
        MinimumSize = new Size(Math.Min(Scale(760), maxWidth), Math.Min(Scale(500), maxHeight));
        Size = new Size(Math.Min(desiredSize.Width, maxWidth), Math.Min(desiredSize.Height, maxHeight));
        Padding = new Padding(Scale(14));
        DoubleBuffered = true;
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

        _headerPanel = new Panel
        {
            Dock = DockStyle.Top,
            Height = Scale(76)
        };
        Controls.Add(_headerPanel);

        _titleLabel = new Label
        {
            Text = "SinKey Key Mapping",
            Font = new Font("Segoe UI", ScaleF(13.5f), FontStyle.Bold),
            AutoSize = true,
            Location = new Point(Scale(14), Scale(10))
        };
        _headerPanel.Controls.Add(_titleLabel);

        _subtitleLabel = new Label
        {
            Text = "සිංහල ටයිපින් මැප්පිං / Sinhala typing references",
            Font = new Font("Nirmala UI", ScaleF(9f), FontStyle.Regular),
            AutoSize = true,
            Location = new Point(Scale(15), Scale(38))
        };
        _headerPanel.Controls.Add(_subtitleLabel);

        _btnClose = new PremiumCloseButton(_dpiScale)
        {
            Size = new Size(Scale(28), Scale(28)),
            Anchor = AnchorStyles.Top | AnchorStyles.Right,
            Location = new Point(_headerPanel.Width - Scale(44), Scale(16))
        };
        _btnClose.Click += (s, e) => Close();
        _headerPanel.Controls.Add(_btnClose);
        _headerPanel.Resize += (s, e) =>
        {
            _btnClose.Location = new Point(_headerPanel.Width - Scale(44), Scale(16));
        };

        _toolbarPanel = new Panel
        {
            Dock = DockStyle.Top,
            Height = Scale(56),
            Padding = new Padding(Scale(6), Scale(8), Scale(6), Scale(8))
        };
        Controls.Add(_toolbarPanel);

        _searchLabel = new Label
        {
            Text = "Search",
            AutoSize = true,
            Font = new Font("Segoe UI", ScaleF(9f), FontStyle.Bold),
            Location = new Point(Scale(12), Scale(16))
        };
        _toolbarPanel.Controls.Add(_searchLabel);

        _searchTextBox = new TextBox
        {
            Location = new Point(Scale(70), Scale(12)),
            Width = Scale(300),
            Font = new Font("Segoe UI", ScaleF(9.5f), FontStyle.Regular)
        };
        _searchDebounceTimer = new System.Windows.Forms.Timer { Interval = 120 };
        _searchDebounceTimer.Tick += (s, e) =>
        {
            _searchDebounceTimer.Stop();
            BindCurrentTab();
        };
        _searchTextBox.TextChanged += (s, e) =>
        {
            _searchDebounceTimer.Stop();
            _searchDebounceTimer.Start();
        };
        _toolbarPanel.Controls.Add(_searchTextBox);

        _themeLabel = new Label
        {
            Text = "Theme",
            AutoSize = true,
            Font = new Font("Segoe UI", ScaleF(9f), FontStyle.Bold),
            Location = new Point(Scale(386), Scale(16))
        };
        _toolbarPanel.Controls.Add(_themeLabel);

        _themeComboBox = new ComboBox
        {
            Location = new Point(Scale(440), Scale(12)),
            Width = Scale(120),
            DropDownStyle = ComboBoxStyle.DropDownList,
            Font = new Font("Segoe UI", ScaleF(9f), FontStyle.Regular)
        };
        _themeComboBox.Items.AddRange(["Light", "Dark"]);
        _themeComboBox.SelectedIndex = 0;
        _themeComboBox.SelectedIndexChanged += (s, e) => ApplyTheme();
        _toolbarPanel.Controls.Add(_themeComboBox);

        _copyCharacterButton = new Button
        {
            Text = "Copy Character",
            FlatStyle = FlatStyle.Flat,
            Location = new Point(Scale(580), Scale(11)),
            Width = Scale(140),
            Height = Scale(30),
            Font = new Font("Segoe UI", ScaleF(8.8f), FontStyle.Bold)
        };
        _copyCharacterButton.Click += CopyCharacterButton_Click;
        _toolbarPanel.Controls.Add(_copyCharacterButton);

        _statusLabel = new Label
        {
            Text = "Tip: Search Singlish, Sinhala letters, or shortcut names.",
            AutoSize = true,
            Font = new Font("Segoe UI", ScaleF(8.5f), FontStyle.Regular),
            Location = new Point(Scale(740), Scale(16))
        };
        _toolbarPanel.Controls.Add(_statusLabel);
        // Layout follows a resize of the toolbar and a new size of the status label's text.
        _toolbarPanel.Layout += (s, e) => ApplyResponsiveToolbarLayout();

        _tabControl = new TabControl
        {
            Dock = DockStyle.Fill,
            Font = new Font("Segoe UI", ScaleF(9f), FontStyle.Regular)
        };
        UiPerformance.EnableDoubleBuffering(_tabControl);
        _tabControl.SelectedIndexChanged += (s, e) => BindCurrentTab();
        Controls.Add(_tabControl);

        _mappingGrid = CreateGrid("Singlish", "Sinhala", "Notes");
        _keyboardGrid = CreateGrid("Section", "Details");
        _unicodeGrid = CreateGrid("Character", "Description");
        _legacyGrid = CreateGrid("Font / Mode", "Usage");
        _shortcutsGrid = CreateGrid("Shortcut", "Action");
        _helpBox = new RichTextBox
        {
            ReadOnly = true,
            Dock = DockStyle.Fill,
            BorderStyle = BorderStyle.None,
            DetectUrls = true,
            Font = new Font("Segoe UI", ScaleF(10f), FontStyle.Regular),
            Text = "How to use SinKey effectively:\n\n1. Type Singlish naturally and use space or enter to commit.\n2. Use Insert to switch quickly between Sinhala and English.\n3. Use Unicode mode for modern apps and documents.\n4. Use Legacy mode only when a file requires legacy fonts.\n5. Search supports both Sinhala and English text across tabs."
        };

        AddTab("Singlish Mapping", _mappingGrid);
        AddTab("Sinhala Keyboard", _keyboardGrid);
        AddTab("Unicode Characters", _unicodeGrid);
        AddTab("Legacy Fonts", _legacyGrid);
        AddTab("Shortcuts", _shortcutsGrid);
        AddTab("Help", _helpBox);

        WireDrag(_headerPanel);
        WireDrag(_titleLabel);
        WireDrag(_subtitleLabel);
        KeyDown += (s, e) =>
        {
            if (e.KeyCode == Keys.Escape) Close();
        };

        // Docking runs from the last control added to the first: the tabs must fill what the
        // header and, below it, the toolbar leave.
        _toolbarPanel.BringToFront();
        _tabControl.BringToFront();
        ResumeLayout(false);
        PerformLayout();
        ApplyResponsiveToolbarLayout();
    }

    /// <summary>
    /// Lays the toolbar out from right to left: the copy button goes against the right edge, the
    /// theme box to its left and the theme label left of that, and the search box takes what
    /// remains. Below 760 scaled pixels of width the compact layout shortens the button to "Copy"
    /// and narrows the combo box.
    /// </summary>
    private void ApplyResponsiveToolbarLayout()
    {
        // Returns while the toolbar has not been built yet.
        if (_toolbarPanel == null) return;

        var gap = Scale(10);
        var left = Scale(12);
        var right = _toolbarPanel.ClientSize.Width - Scale(12);
        var controlTop = Scale(12);
        var labelTop = Scale(16);
        // At scale 1 with a 700-pixel toolbar, the layout is compact. The button's left edge is
        // 688−92=596, the combo box starts at 596−10−96=490, and a 40-pixel label would start at
        // 440. That is above 330, so the theme picker shows and the search box may reach 430.
        var compact = _toolbarPanel.ClientSize.Width < Scale(760);

        _copyCharacterButton.Width = compact ? Scale(92) : Scale(140);
        _copyCharacterButton.Text = compact ? "Copy" : "Copy Character";
        _copyCharacterButton.Location = new Point(Math.Max(left, right - _copyCharacterButton.Width), Scale(11));
        _themeComboBox.Width = compact ? Scale(96) : Scale(120);
        _themeComboBox.Location = new Point(_copyCharacterButton.Left - gap - _themeComboBox.Width, controlTop);
        _themeLabel.Location = new Point(_themeComboBox.Left - gap - _themeLabel.Width, labelTop);
        // The theme picker is hidden once its label would start at or left of 330 scaled pixels,
        // keeping room for the search box. Label and combo box are always shown or hidden
        // together.
        // Visible reads false until the form is shown, so the decision is kept in a local.
        var showTheme = _themeLabel.Left > Scale(330);
        _themeLabel.Visible = showTheme;
        _themeComboBox.Visible = showTheme;

        var searchRight = (showTheme ? _themeLabel.Left : _copyCharacterButton.Left) - gap;
        _searchLabel.Location = new Point(left, labelTop);
        _searchTextBox.Location = new Point(_searchLabel.Right + gap, controlTop);
        // The status label is placed left of the theme picker (or the copy button) and is only
        // shown in the wide layout when the search box still keeps 160 scaled pixels before it.
        _statusLabel.Location = new Point(searchRight - _statusLabel.Width, labelTop);
        var showStatus = !compact && _statusLabel.Left - gap - _searchTextBox.Left >= Scale(160);
        _statusLabel.Visible = showStatus;
        if (showStatus) searchRight = _statusLabel.Left - gap;
        // The search box never shrinks below 160 scaled pixels, even if that makes it reach past
        // searchRight.
        _searchTextBox.Width = Math.Max(Scale(160), searchRight - _searchTextBox.Left);
    }

    /// <summary>
    /// Each column's name and header are the same text. Rows are later added by position, so the
    /// order of the column names must match the argument order in the Bind methods.
    /// </summary>
    private DataGridView CreateGrid(params string[] columns)
    {
        var grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            BorderStyle = BorderStyle.None,
            EnableHeadersVisualStyles = false,
            Font = new Font("Segoe UI", ScaleF(9.2f), FontStyle.Regular)
        };
        // The grid and the tab control are both switched to double buffering through
        // UiPerformance.
        UiPerformance.EnableDoubleBuffering(grid);
        foreach (var col in columns) grid.Columns.Add(col, col);
        return grid;
    }

    private void AddTab(string title, Control content)
    {
        // Content is docked to fill the page, whatever Dock it had before.
        var page = new TabPage(title);
        content.Dock = DockStyle.Fill;
        page.Controls.Add(content);
        _tabControl.TabPages.Add(page);
    }

    /// <summary>
    /// Only the selected tab is filled at start. The other grids stay empty until their tab is
    /// selected, which calls BindCurrentTab again.
    /// </summary>
    private void BindAllData()
    {
        BindCurrentTab();
    }

    private void BindCurrentTab()
    {
        // Returns while no tab is selected. The Help tab has no branch below, so selecting it
        // binds nothing.
        if (_tabControl == null || _tabControl.SelectedTab == null) return;
        // The query is trimmed, so a search of only spaces counts as empty and shows every row.
        var query = _searchTextBox?.Text?.Trim() ?? string.Empty;
        var tabTitle = _tabControl.SelectedTab.Text;
        if (tabTitle == "Singlish Mapping")
        {
            BindMappingGrid(FilterMappingEntries(query));
        }
        else if (tabTitle == "Sinhala Keyboard")
        {
            BindSimpleGrid(_keyboardGrid, FilterSimpleEntries(_keyboardEntries, query));
        }
        else if (tabTitle == "Unicode Characters")
        {
            BindSimpleGrid(_unicodeGrid, FilterSimpleEntries(_unicodeEntries, query));
        }
        else if (tabTitle == "Legacy Fonts")
        {
            BindSimpleGrid(_legacyGrid, FilterSimpleEntries(_legacyEntries, query));
        }
        else if (tabTitle == "Shortcuts")
        {
            BindSimpleGrid(_shortcutsGrid, FilterSimpleEntries(_shortcutEntries, query));
        }
    }

    /// <summary>
    /// The filtered sequence is deferred, so the Where in FilterMappingEntries runs here, while the
    /// rows are added. Clearing first drops the previous rows and the current row, and layout is
    /// suspended while the rows are rebuilt.
    /// </summary>
    private void BindMappingGrid(IEnumerable<MappingEntry> rows)
    {
        _mappingGrid.SuspendLayout();
        _mappingGrid.Rows.Clear();
        foreach (var row in rows) _mappingGrid.Rows.Add(row.Singlish, row.Sinhala, row.Notes);
        _mappingGrid.ResumeLayout();
    }

    /// <summary>
    /// Works like BindMappingGrid but with two columns, Left then Right.
    /// </summary>
    private void BindSimpleGrid(DataGridView grid, IEnumerable<SimpleEntry> rows)
    {
        grid.SuspendLayout();
        grid.Rows.Clear();
        foreach (var row in rows) grid.Rows.Add(row.Left, row.Right);
        grid.ResumeLayout();
    }

    /// <summary>
    /// An entry matches when its Singlish, Sinhala or Notes text contains the query, ignoring case.
    /// For example, "dha" matches "dha", "DHa" and "dha'", which is three rows.
    /// </summary>
    private IEnumerable<MappingEntry> FilterMappingEntries(string query)
    {
        if (string.IsNullOrWhiteSpace(query)) return _mappingEntries;
        return _mappingEntries.Where(entry =>
            Contains(entry.Singlish, query) ||
            Contains(entry.Sinhala, query) ||
            Contains(entry.Notes, query));
    }

    /// <summary>
    /// A static version of the same filter for two-column entries; an empty query returns the
    /// source list itself.
    /// </summary>
    private static IEnumerable<SimpleEntry> FilterSimpleEntries(IEnumerable<SimpleEntry> source, string query)
    {
        if (string.IsNullOrWhiteSpace(query)) return source;
        return source.Where(entry => Contains(entry.Left, query) || Contains(entry.Right, query));
    }

    /// <summary>
    /// Ordinal, case-insensitive substring test. A null value gives a null index, and null &gt;= 0
    /// is false, so null fields never match.
    /// </summary>
    private static bool Contains(string value, string query)
        => value?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;

    /// <summary>
    /// Copies the second column (Sinhala, Details, Usage or Action) when the grid has one,
    /// otherwise the first. On the Unicode tab it copies the first column, the character.
    /// </summary>
    private void CopyCharacterButton_Click(object sender, EventArgs e)
    {
        // CurrentGrid returns null on the Help tab, so the button reports "No character selected."
        // there.
        var grid = CurrentGrid();
        if (grid == null || grid.CurrentRow == null || grid.CurrentRow.Cells.Count < 1)
        {
            _statusLabel.Text = "No character selected.";
            return;
        }

        // Which cell is copied depends on which grid is current; for example, a mapping row copies
        // its Sinhala text.
        var value = grid.CurrentRow.Cells.Count > 1 && grid != _unicodeGrid
            ? grid.CurrentRow.Cells[1].Value?.ToString()
            : grid.CurrentRow.Cells[0].Value?.ToString();
        // An empty or whitespace-only cell is treated like having no selection, and the clipboard
        // is left untouched.
        if (string.IsNullOrWhiteSpace(value))
        {
            _statusLabel.Text = "No character selected.";
            return;
        }

        // Clipboard.SetText throws when the clipboard is held by another process; the status
        // label then says so.
        try
        {
            Clipboard.SetText(value);
        }
        catch (System.Runtime.InteropServices.ExternalException)
        {
            _statusLabel.Text = "The clipboard is in use; try again.";
            return;
        }
        // The status label shows the copied text, which is also the result the user sees.
        _statusLabel.Text = $"Copied: {value}";
    }

    /// <summary>
    /// Maps the selected tab title to its grid, using the same titles as BindCurrentTab.
    /// </summary>
    private DataGridView CurrentGrid()
    {
        var currentTitle = _tabControl.SelectedTab?.Text;
        if (currentTitle == "Singlish Mapping") return _mappingGrid;
        if (currentTitle == "Sinhala Keyboard") return _keyboardGrid;
        if (currentTitle == "Unicode Characters") return _unicodeGrid;
        if (currentTitle == "Legacy Fonts") return _legacyGrid;
        if (currentTitle == "Shortcuts") return _shortcutsGrid;
        return null;
    }

    /// <summary>
    /// Runs once from the constructor and again whenever the theme box changes. The dark palette is
    /// used only when the selected item reads "Dark", ignoring case. The accent color is the same
    /// in both themes.
    /// </summary>
    private void ApplyTheme()
    {
        var dark = string.Equals(_themeComboBox?.SelectedItem?.ToString(), "Dark", StringComparison.OrdinalIgnoreCase);
        var formBack = dark ? Color.FromArgb(31, 34, 40) : Color.FromArgb(243, 245, 251);
        var panelBack = dark ? Color.FromArgb(38, 42, 50) : Color.White;
        var accent = Color.FromArgb(52, 132, 255);
        var text = dark ? Color.FromArgb(225, 228, 235) : Color.FromArgb(33, 38, 45);
        var subText = dark ? Color.FromArgb(164, 172, 184) : Color.FromArgb(98, 108, 122);
        var headerBack = dark ? Color.FromArgb(48, 52, 62) : Color.FromArgb(231, 236, 247);
        var border = dark ? Color.FromArgb(63, 69, 83) : Color.FromArgb(211, 221, 236);

        BackColor = formBack;
        _headerPanel.BackColor = headerBack;
        _titleLabel.ForeColor = text;
        _subtitleLabel.ForeColor = subText;
        _searchLabel.ForeColor = subText;
        _themeLabel.ForeColor = subText;
        _statusLabel.ForeColor = subText;
        _searchTextBox.BackColor = panelBack;
        _searchTextBox.ForeColor = text;
        _searchTextBox.BorderStyle = BorderStyle.FixedSingle;
        _themeComboBox.BackColor = panelBack;
        _themeComboBox.ForeColor = text;
        _copyCharacterButton.BackColor = accent;
        _copyCharacterButton.ForeColor = Color.White;
        _copyCharacterButton.FlatAppearance.BorderColor = ControlPaint.Dark(accent);
        _tabControl.BackColor = panelBack;
        _tabControl.ForeColor = text;

        ApplyGridTheme(_mappingGrid, dark);
        ApplyGridTheme(_keyboardGrid, dark);
        ApplyGridTheme(_unicodeGrid, dark);
        ApplyGridTheme(_legacyGrid, dark);
        ApplyGridTheme(_shortcutsGrid, dark);

        _helpBox.BackColor = panelBack;
        _helpBox.ForeColor = text;
        _headerPanel.Padding = new Padding(Scale(2));
        _headerBorderColor = border;
        // Removing the handler before adding it keeps exactly one Paint subscription, however
        // often the theme is applied.
        _headerPanel.Paint -= Header_Paint;
        _headerPanel.Paint += Header_Paint;
        Invalidate();
    }

    /// <summary>
    /// Draws a one-pixel line along the bottom pixel row of the header, at Height − 1, in the
    /// border color of the current theme.
    /// </summary>
    private void Header_Paint(object sender, PaintEventArgs e)
    {
        using var pen = new Pen(_headerBorderColor, 1);
        e.Graphics.DrawLine(pen, 0, _headerPanel.Height - 1, _headerPanel.Width, _headerPanel.Height - 1);
    }

    /// <summary>
    /// Returns without effect for a null grid.
    /// </summary>
    private static void ApplyGridTheme(DataGridView grid, bool dark)
    {
        if (grid == null) return;
        var header = dark ? Color.FromArgb(56, 61, 72) : Color.FromArgb(232, 237, 247);
        var headerText = dark ? Color.FromArgb(225, 228, 236) : Color.FromArgb(45, 55, 72);
        var surface = dark ? Color.FromArgb(41, 45, 54) : Color.White;
        var zebra = dark ? Color.FromArgb(46, 51, 61) : Color.FromArgb(248, 250, 255);
        var cellText = dark ? Color.FromArgb(222, 226, 235) : Color.FromArgb(35, 42, 52);
        var selection = dark ? Color.FromArgb(58, 117, 214) : Color.FromArgb(209, 228, 255);
        var selectionText = dark ? Color.White : Color.FromArgb(32, 45, 73);
        var gridColor = dark ? Color.FromArgb(68, 74, 86) : Color.FromArgb(215, 224, 238);

        grid.BackgroundColor = surface;
        grid.GridColor = gridColor;
        grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        grid.ColumnHeadersDefaultCellStyle.BackColor = header;
        grid.ColumnHeadersDefaultCellStyle.ForeColor = headerText;
        // The header selection colors equal the normal ones, so a selected cell does not tint its
        // column header.
        grid.ColumnHeadersDefaultCellStyle.SelectionBackColor = header;
        grid.ColumnHeadersDefaultCellStyle.SelectionForeColor = headerText;
        grid.DefaultCellStyle.BackColor = surface;
        grid.DefaultCellStyle.ForeColor = cellText;
        grid.DefaultCellStyle.SelectionBackColor = selection;
        grid.DefaultCellStyle.SelectionForeColor = selectionText;
        grid.AlternatingRowsDefaultCellStyle.BackColor = zebra;
        // The row template only affects rows added later. Each bind clears and re-adds every row,
        // so rebound rows pick up the height; it is a fixed 30 pixels, not passed through Scale.
        grid.RowTemplate.Height = 30;
    }

    /// <summary>
    /// Lets the given control move the form. A left press records the cursor's distance from the
    /// form's top-left corner, and while dragging the form follows the cursor with that distance
    /// kept. For example, with the form at (100,100) and a press at screen point (150,120), the
    /// offset is (50,20), and a cursor at (400,300) places the form at (350,280).
    /// </summary>
    private void WireDrag(Control control)
    {
        control.MouseDown += (s, e) =>
        {
            if (e.Button != MouseButtons.Left) return;
            _dragging = true;
            // e.Location is relative to the control, so it is converted to screen coordinates
            // before being compared with the form's Left and Top.
            var p = control.PointToScreen(e.Location);
            _dragOffset = new Point(p.X - Left, p.Y - Top);
        };
        control.MouseMove += (s, e) =>
        {
            if (!_dragging) return;
            Location = new Point(Cursor.Position.X - _dragOffset.X, Cursor.Position.Y - _dragOffset.Y);
        };
        control.MouseUp += (s, e) =>
        {
            // Only releasing the left button ends the drag, matching the press that started it.
            if (e.Button == MouseButtons.Left) _dragging = false;
        };
    }

    /// <summary>
    /// The debounce timer is stopped and disposed here, which halts any pending Tick, so no search
    /// rebind runs after disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _searchDebounceTimer?.Stop();
            _searchDebounceTimer?.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Math.Round rounds halves to even, so at scale 1.25, Scale(10) becomes 12 while Scale(14)
    /// becomes 18.
    /// </summary>
    private int Scale(int value) => (int)Math.Round(value * _dpiScale);
    /// <summary>
    /// Font sizes are scaled without rounding.
    /// </summary>
    private float ScaleF(float value) => value * _dpiScale;

    /// <summary>
    /// Immutable row of the Singlish tab; the three values fill the Singlish, Sinhala and Notes
    /// columns in that order.
    /// </summary>
    private sealed class MappingEntry(string singlish, string sinhala, string notes)
    {
        public string Singlish { get; } = singlish;
        public string Sinhala { get; } = sinhala;
        public string Notes { get; } = notes;
    }

    /// <summary>
    /// Immutable two-value row used by the other four grids.
    /// </summary>
    private sealed class SimpleEntry(string left, string right)
    {
        public string Left { get; } = left;
        public string Right { get; } = right;
    }
}
