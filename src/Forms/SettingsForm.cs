using System.Drawing;
using System.Windows.Forms;
using SinKey.Core;

namespace SinKey.Forms;

/// <summary>
/// The tray's Settings window. It edits the AppSettings object the program shares; Save writes
/// them, pushes the autocorrect values and the theme, and lets the controller rebuild its services.
/// </summary>
public class SettingsForm : Form
{
    private static readonly string[] Channels = ["stable", "beta"];
    private static readonly string[] Themes = ["dark", "white"];

    private readonly AppSettings _settings;
    private readonly ApplicationController _controller;
    private readonly float _dpiScale;
    private readonly CheckBox _unicodeBox;
    private readonly CheckBox _suggestionsBox;
    private readonly CheckBox _autoSpaceBox;
    private readonly CheckBox _autoCorrectBox;
    private readonly NumericUpDown _maxDistanceBox;
    private readonly CheckBox _learningBox;
    private readonly CheckBox _runOnStartupBox;
    private readonly CheckBox _checkUpdatesBox;
    private readonly ComboBox _channelBox;
    private readonly ComboBox _themeBox;
    private readonly Button _checkNowButton;
    private int _y;

    public SettingsForm(AppSettings settings, ApplicationController controller)
    {
        _settings = settings;
        _controller = controller;
        using (var g = CreateGraphics()) _dpiScale = Math.Max(1f, g.DpiX / 96f);

        Text = "SinKey - Settings";
        Icon = AppAssets.GetAppIcon();
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Font = new Font("Segoe UI", 9f * _dpiScale);

        var typing = AddGroup("Typing", 6);
        _unicodeBox = AddCheck(typing, "chkUnicode", "Unicode mode (off: legacy font codes)", settings.UseUnicodeMode);
        _suggestionsBox = AddCheck(typing, "chkSuggestions", "Show suggestions while typing", settings.ShowSuggestions);
        _autoSpaceBox = AddCheck(typing, "chkAutoSpace", "Add a space after each conversion", settings.AutoSpaceAfterConversion);
        _autoCorrectBox = AddCheck(typing, "chkAutoCorrect", "AutoCorrect Sinhala words", settings.AutoCorrectEnabled);
        _maxDistanceBox = new NumericUpDown
        {
            Name = "numMaxDistance",
            Minimum = 1,
            Maximum = 3,
            Value = Math.Max(1, Math.Min(3, settings.AutoCorrectMaxDistance)),
            Width = Scale(60)
        };
        AddRow(typing, "AutoCorrect max distance", _maxDistanceBox);
        _learningBox = AddCheck(typing, "chkLearning", "Learn words I type", settings.LearningEnabled);

        var updates = AddGroup("Startup and updates", 4);
        _runOnStartupBox = AddCheck(updates, "chkRunOnStartup", "Run on Windows Startup", settings.RunOnStartup);
        _checkUpdatesBox = AddCheck(updates, "chkCheckUpdates", "Check for updates on startup", settings.CheckUpdatesOnStartup);
        _channelBox = AddChoice(updates, "cmbChannel", "Update channel", Channels, settings.UpdateChannel);
        _checkNowButton = new Button { Text = "Check for updates now", AutoSize = true };
        _checkNowButton.Click += CheckNowButton_Click;
        AddRow(updates, string.Empty, _checkNowButton);

        var appearance = AddGroup("Appearance", 1);
        _themeBox = AddChoice(appearance, "cmbTheme", "Toolbar and popup theme", Themes, settings.ToolbarTheme);

        var saveButton = new Button { Name = "btnSave", Text = "Save", Size = new Size(Scale(90), Scale(30)), Location = new Point(Scale(208), _y + Scale(4)) };
        saveButton.Click += (_, _) => SaveAndClose();
        var cancelButton = new Button { Text = "Cancel", Size = new Size(Scale(90), Scale(30)), Location = new Point(Scale(306), _y + Scale(4)) };
        cancelButton.Click += (_, _) => Close();
        Controls.Add(saveButton);
        Controls.Add(cancelButton);
        AcceptButton = saveButton;
        CancelButton = cancelButton;
        ClientSize = new Size(Scale(408), _y + Scale(46));
    }

    private void SaveAndClose()
    {
        _settings.UseUnicodeMode = _unicodeBox.Checked;
        _settings.ShowSuggestions = _suggestionsBox.Checked;
        _settings.AutoSpaceAfterConversion = _autoSpaceBox.Checked;
        _settings.AutoCorrectEnabled = _autoCorrectBox.Checked;
        _settings.AutoCorrectMaxDistance = (int)_maxDistanceBox.Value;
        _settings.LearningEnabled = _learningBox.Checked;
        _settings.CheckUpdatesOnStartup = _checkUpdatesBox.Checked;
        _settings.UpdateChannel = (string)_channelBox.SelectedItem!;
        // These two go through the controller: one writes the Run value, the other repaints the
        // toolbar and raises ThemeChanged for the popups. Both save the settings as well.
        _controller.ApplyRunOnStartup(_runOnStartupBox.Checked);
        _controller.UpdateToolbarTheme((string)_themeBox.SelectedItem!);
        _settings.Save();

        SinhalaAutoCorrect.Instance.IsEnabled = _settings.AutoCorrectEnabled;
        SinhalaAutoCorrect.Instance.MaxEditDistance = _settings.AutoCorrectMaxDistance;
        _controller.RefreshServicesAfterSettingsChange();
        Close();
    }

    private async void CheckNowButton_Click(object? sender, EventArgs e)
    {
        _checkNowButton.Enabled = false;
        try
        {
            // The result comes back as a tray message or the update dialog.
            await _controller.TriggerManualUpdateCheckAsync();
        }
        catch (Exception ex)
        {
            AppLogger.Error("settings-update-check", ex);
        }
        finally
        {
            if (!IsDisposed) _checkNowButton.Enabled = true;
        }
    }

    private GroupBox AddGroup(string title, int rows)
    {
        _y += Scale(8);
        var group = new GroupBox
        {
            Text = title,
            Location = new Point(Scale(12), _y),
            Size = new Size(Scale(384), Scale(26) + rows * Scale(30))
        };
        group.Tag = Scale(22);
        Controls.Add(group);
        _y = group.Bottom;
        return group;
    }

    private CheckBox AddCheck(GroupBox group, string name, string text, bool value)
    {
        var box = new CheckBox { Name = name, Text = text, Checked = value, AutoSize = true };
        AddRow(group, string.Empty, box);
        return box;
    }

    /// <summary>
    /// A drop-down of the known values; a saved value outside them is kept as an extra item.
    /// </summary>
    private ComboBox AddChoice(GroupBox group, string name, string label, string[] values, string current)
    {
        var box = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = Scale(120) };
        box.Items.AddRange(values);
        if (!string.IsNullOrWhiteSpace(current) && !values.Contains(current)) box.Items.Add(current);
        box.SelectedItem = box.Items.Contains(current) ? current : values[0];
        AddRow(group, label, box);
        return box;
    }

    /// <summary>
    /// Places a control on the group's next 30-unit row, after a label when one is given.
    /// </summary>
    private void AddRow(GroupBox group, string label, Control control)
    {
        var top = (int)group.Tag!;
        var left = Scale(12);
        if (label.Length > 0)
        {
            group.Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(left, top + Scale(4)) });
            left = Scale(200);
        }
        control.Location = new Point(left, top);
        group.Controls.Add(control);
        group.Tag = top + Scale(30);
    }

    private int Scale(int value) => (int)Math.Round(value * _dpiScale);
}
