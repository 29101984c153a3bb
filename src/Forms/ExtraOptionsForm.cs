using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SinKey.Core;

namespace SinKey.Forms;

/// <summary>
/// The tray's Extra Tools: a Singlish to Sinhala converter with Copy, shortcuts to the virtual
/// keyboard and the Singlish reference, and the runtime diagnostics with the health check.
/// </summary>
public class ExtraOptionsForm : Form
{
    private static readonly Regex Word = new(@"\S+", RegexOptions.Compiled);

    private readonly SinhalaTransliterator _transliterator;
    private readonly AppSettings _settings;
    private readonly ApplicationController _controller;
    private readonly float _dpiScale;
    private readonly TextBox _singlishBox;
    private readonly TextBox _sinhalaBox;
    private readonly TextBox _diagnosticsBox;

    public ExtraOptionsForm(SinhalaTransliterator transliterator, AppSettings settings, ApplicationController controller)
    {
        _transliterator = transliterator;
        _settings = settings;
        _controller = controller;
        using (var g = CreateGraphics()) _dpiScale = Math.Max(1f, g.DpiX / 96f);

        Text = "SinKey - Extra Tools";
        Icon = AppAssets.GetAppIcon();
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(Scale(520), Scale(480));
        Font = new Font("Segoe UI", 9f * _dpiScale);

        var converterGroup = new GroupBox { Text = "Singlish to Sinhala", Location = new Point(Scale(12), Scale(10)), Size = new Size(Scale(496), Scale(150)) };
        converterGroup.Controls.Add(new Label { Text = "Singlish", AutoSize = true, Location = new Point(Scale(12), Scale(24)) });
        _singlishBox = new TextBox { Name = "txtSinglish", Location = new Point(Scale(12), Scale(44)), Width = Scale(472) };
        _singlishBox.TextChanged += (_, _) => UpdateConversion();
        converterGroup.Controls.Add(_singlishBox);
        converterGroup.Controls.Add(new Label { Text = "Sinhala", AutoSize = true, Location = new Point(Scale(12), Scale(76)) });
        _sinhalaBox = new TextBox
        {
            Name = "txtSinhala",
            ReadOnly = true,
            Location = new Point(Scale(12), Scale(96)),
            Width = Scale(380),
            Font = new Font("Nirmala UI", 12f * _dpiScale)
        };
        converterGroup.Controls.Add(_sinhalaBox);
        var copyButton = new Button { Text = "Copy", Location = new Point(Scale(400), Scale(95)), Size = new Size(Scale(84), Scale(30)) };
        copyButton.Click += (_, _) =>
        {
            if (!string.IsNullOrEmpty(_sinhalaBox.Text)) Clipboard.SetText(_sinhalaBox.Text);
        };
        converterGroup.Controls.Add(copyButton);
        Controls.Add(converterGroup);

        var keyboardButton = new Button { Text = "Virtual Keyboard", Location = new Point(Scale(12), Scale(170)), Size = new Size(Scale(160), Scale(30)) };
        keyboardButton.Click += (_, _) => _controller.ShowVirtualKeyboard();
        Controls.Add(keyboardButton);
        var referenceButton = new Button { Text = "Singlish Reference", Location = new Point(Scale(182), Scale(170)), Size = new Size(Scale(160), Scale(30)) };
        referenceButton.Click += (_, _) => _controller.ShowSinglishRef(this);
        Controls.Add(referenceButton);

        var diagnosticsGroup = new GroupBox { Text = "Diagnostics", Location = new Point(Scale(12), Scale(210)), Size = new Size(Scale(496), Scale(258)) };
        _diagnosticsBox = new TextBox
        {
            Name = "txtDiagnostics",
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Vertical,
            Location = new Point(Scale(12), Scale(22)),
            Size = new Size(Scale(472), Scale(190)),
            Font = new Font(FontFamily.GenericMonospace, 8.5f * _dpiScale)
        };
        diagnosticsGroup.Controls.Add(_diagnosticsBox);
        var refreshButton = new Button { Text = "Refresh", Location = new Point(Scale(12), Scale(220)), Size = new Size(Scale(90), Scale(28)) };
        refreshButton.Click += (_, _) => RefreshDiagnostics();
        diagnosticsGroup.Controls.Add(refreshButton);
        Controls.Add(diagnosticsGroup);

        RefreshDiagnostics();
    }

    /// <summary>
    /// Converts word by word, as typing does, keeping the spaces between words. In legacy mode the
    /// Unicode result is turned into legacy-font codes.
    /// </summary>
    private void UpdateConversion()
    {
        var unicode = Word.Replace(_singlishBox.Text, m => _transliterator.Convert(m.Value));
        _sinhalaBox.Text = _settings.UseUnicodeMode ? unicode : _transliterator.ConvertToLegacy(unicode);
    }

    private void RefreshDiagnostics()
    {
        _diagnosticsBox.Text = _controller.GetRuntimeDiagnostics().ToMultilineReport()
            + Environment.NewLine + "Health Check" + Environment.NewLine + _controller.RunHealthCheck();
    }

    private int Scale(int value) => (int)Math.Round(value * _dpiScale);
}
