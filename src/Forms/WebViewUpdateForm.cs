using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SinKey.Forms;

/// <summary>
/// The update dialog: the installed and the new version, the release date, the notes and their
/// link, with Install, Skip this version and Later. A plain WinForms dialog (there is no WebView2
/// page for it). Closing it counts as Later.
/// </summary>
public sealed class WebViewUpdateForm : Form
{
    public enum UpdateAction { Install, Skip, Later }

    private readonly CheckBox _dontRemindCheckBox;

    public WebViewUpdateForm(string currentVersion, string? latestVersion, string? releaseNotesUrl, string? releaseNotesBody, DateTime? releaseDateUtc)
    {
        Text = "SinKey Update";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(480, 360);
        Font = new Font("Segoe UI", 9f);

        var titleLabel = new Label
        {
            Text = $"A new version of SinKey is available: v{latestVersion}",
            Font = new Font(Font, FontStyle.Bold),
            Location = new Point(16, 14),
            Size = new Size(448, 22)
        };
        var versionLabel = new Label
        {
            Text = $"Installed version: v{currentVersion}    New version: v{latestVersion}"
                + (releaseDateUtc.HasValue ? $"    Released: {releaseDateUtc.Value.ToLocalTime():yyyy-MM-dd}" : string.Empty),
            Location = new Point(16, 40),
            Size = new Size(448, 20)
        };
        var notesBox = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Vertical,
            Text = string.IsNullOrWhiteSpace(releaseNotesBody) ? "No release notes were published for this version." : releaseNotesBody!.Replace("\r\n", "\n").Replace("\n", "\r\n"),
            Location = new Point(16, 66),
            Size = new Size(448, 190)
        };
        var notesLink = new LinkLabel
        {
            Text = releaseNotesUrl ?? string.Empty,
            Visible = !string.IsNullOrWhiteSpace(releaseNotesUrl),
            Location = new Point(16, 262),
            Size = new Size(448, 20)
        };
        notesLink.LinkClicked += (_, _) =>
        {
            try { Process.Start(new ProcessStartInfo(releaseNotesUrl!) { UseShellExecute = true }); }
            catch { }
        };
        _dontRemindCheckBox = new CheckBox
        {
            Text = "Don't remind me about this version",
            Location = new Point(16, 286),
            Size = new Size(448, 22)
        };

        var installButton = CreateButton("Install", UpdateAction.Install, 152, 90);
        var skipButton = CreateButton("Skip this version", UpdateAction.Skip, 248, 120);
        var laterButton = CreateButton("Later", UpdateAction.Later, 374, 90);
        AcceptButton = installButton;
        Shown += (_, _) => installButton.Focus();
        CancelButton = laterButton;

        Controls.AddRange(new Control[] { titleLabel, versionLabel, notesBox, notesLink, _dontRemindCheckBox, installButton, skipButton, laterButton });
    }

    public UpdateAction Result { get; private set; } = UpdateAction.Later;
    public bool DontRemindAgain => _dontRemindCheckBox.Checked;

    private Button CreateButton(string text, UpdateAction action, int left, int width)
    {
        var button = new Button { Text = text, Location = new Point(left, 318), Size = new Size(width, 28) };
        button.Click += (_, _) =>
        {
            Result = action;
            Close();
        };
        return button;
    }
}
