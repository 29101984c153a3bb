using SinKey.Core;
using SinKey.Forms;

namespace SinKey;

// PLACEHOLDER (issue 4 replaces it)
public class KeyboardHookManager
{
    public KeyboardHookManager(SinhalaTransliterator transliterator, SuggestionPopup popup, ApplicationController controller, ITextInjectionService injection) { }
    public bool IsHookInstalled => false;
    public int PendingQueueCount => 0;
    public string LastQueueError => string.Empty;
    public void Start() { }
    public void Stop() { }
    public void SetEnabled(bool enabled) { }
    public void SetSinhalaMode(bool sinhala) { }
    public void AcceptSuggestionFromPopup(string sinhala) { }
    public static void ForceUninstallAllHooks() { }
}
