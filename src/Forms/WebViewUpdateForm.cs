using System.Windows.Forms;

namespace SinKey.Forms;

// PLACEHOLDER (issue 6 replaces it)
public class WebViewUpdateForm : Form
{
    public enum UpdateAction { Install, Skip, Later }

    public WebViewUpdateForm(string currentVersion, string? latestVersion, string? releaseNotesUrl, string? releaseNotesBody, DateTime? releaseDateUtc) { }
    public UpdateAction Result { get; private set; } = UpdateAction.Later;
    public bool DontRemindAgain { get; private set; }
}
