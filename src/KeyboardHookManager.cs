using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SinKey.Core;
using SinKey.Forms;

namespace SinKey;

/// <summary>
/// Watches the keyboard through a low-level hook and turns the Singlish typed in any application
/// into Sinhala. The hook callback only decides, at once, whether a key is swallowed and keeps the
/// Latin word being typed; conversion, injection and the suggestion popup run in order on one
/// queue thread, and the popup and the controller are reached on the UI thread.
/// </summary>
public class KeyboardHookManager
{
    private const int WH_KEYBOARD_LL = 13;
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_SYSKEYDOWN = 0x0104;
    private const uint LLKHF_INJECTED = 0x10;
    private const int VK_BACK = 0x08, VK_TAB = 0x09, VK_RETURN = 0x0D, VK_SHIFT = 0x10, VK_CONTROL = 0x11, VK_MENU = 0x12;
    private const int VK_CAPITAL = 0x14, VK_ESCAPE = 0x1B, VK_SPACE = 0x20, VK_INSERT = 0x2D, VK_OEM_7 = 0xDE;

    /// <summary>
    /// US-layout punctuation keys (VK_OEM_1 ... VK_OEM_7) and the characters they type without and
    /// with Shift, for keys that are typed again in order behind queued text.
    /// </summary>
    private static readonly int[] OemKeys = { 0xBA, 0xBB, 0xBC, 0xBD, 0xBE, 0xBF, 0xC0, 0xDB, 0xDC, 0xDD, 0xDE };
    private const string OemPlain = ";=,-./`[\\]'";
    private const string OemShifted = ":+<_>?~{|}\"";
    private const string DigitsShifted = ")!@#$%^&*(";

    private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

    [StructLayout(LayoutKind.Sequential)]
    private struct KBDLLHOOKSTRUCT
    {
        public uint vkCode;
        public uint scanCode;
        public uint flags;
        public uint time;
        public IntPtr dwExtraInfo;
    }

    [DllImport("user32.dll", EntryPoint = "SetWindowsHookExW", SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool UnhookWindowsHookEx(IntPtr hhk);

    [DllImport("user32.dll")]
    private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    private static extern short GetAsyncKeyState(int vKey);

    [DllImport("user32.dll")]
    private static extern short GetKeyState(int nVirtKey);

    // "kernel32" without ".dll": Mono's own config maps the name "kernel32.dll" into the runtime,
    // which would hide the stand-in kernel32 that a Linux run loads.
    [DllImport("kernel32", EntryPoint = "GetModuleHandleW", CharSet = CharSet.Unicode)]
    private static extern IntPtr GetModuleHandle(string? lpModuleName);

    /// <summary>
    /// Every manager with a hook in, so ForceUninstallAllHooks can take them all out at exit.
    /// </summary>
    private static readonly List<KeyboardHookManager> Installed = new();

    private readonly SinhalaTransliterator _transliterator;
    private readonly SuggestionPopup _popup;
    private readonly ApplicationController _controller;
    private readonly ITextInjectionService _injection;
    private readonly SynchronizationContext _uiContext;
    /// <summary>
    /// Kept in a field: native code holds only a pointer to it, so the GC must not collect it.
    /// </summary>
    private readonly LowLevelKeyboardProc _proc;
    private readonly BlockingCollection<Action> _queue = new();
    private readonly object _sync = new();
    private readonly StringBuilder _word = new();
    /// <summary>
    /// Keys whose key-down was swallowed, so their key-up is swallowed as well.
    /// </summary>
    private readonly bool[] _swallowedDown = new bool[256];
    private IntPtr _hook;
    private volatile bool _enabled = true;
    private volatile bool _sinhalaMode = true;
    private bool _suggestionsOpen;
    private int _pending;
    private volatile string _lastQueueError = string.Empty;

    // Queue thread only: the text now on screen for the word, and the suggestions shown for it.
    private string _typed = string.Empty;
    private string[] _shown = Array.Empty<string>();

    public KeyboardHookManager(SinhalaTransliterator transliterator, SuggestionPopup popup, ApplicationController controller, ITextInjectionService injection)
    {
        _transliterator = transliterator;
        _popup = popup;
        _controller = controller;
        _injection = injection;
        // Created on the UI thread, like the controller, which captures the same context.
        _uiContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
        _proc = HookCallback;
        new Thread(RunQueue) { IsBackground = true, Name = "SinKey keyboard queue" }.Start();
    }

    public bool IsHookInstalled => _hook != IntPtr.Zero;
    public int PendingQueueCount => Volatile.Read(ref _pending);
    public string LastQueueError => _lastQueueError;

    private AppSettings Settings => _controller.Settings;

    public void Start()
    {
        if (_hook != IntPtr.Zero) return;
        try
        {
            _hook = SetWindowsHookEx(WH_KEYBOARD_LL, _proc, GetModuleHandle(null), 0);
            if (_hook == IntPtr.Zero)
            {
                AppLogger.Message("keyboard-hook", "SetWindowsHookEx failed, error " + Marshal.GetLastWin32Error());
                return;
            }

            lock (Installed) Installed.Add(this);
        }
        catch (Exception ex)
        {
            AppLogger.Error("keyboard-hook", ex);
        }
    }

    public void Stop()
    {
        if (_hook == IntPtr.Zero) return;
        try
        {
            if (!UnhookWindowsHookEx(_hook))
                AppLogger.Message("keyboard-hook", "UnhookWindowsHookEx failed, error " + Marshal.GetLastWin32Error());
        }
        catch (Exception ex)
        {
            AppLogger.Error("keyboard-hook", ex);
        }

        _hook = IntPtr.Zero;
        lock (Installed) Installed.Remove(this);
        // Keys are no longer seen, so the word ends here; its text stays where it is.
        lock (_sync)
        {
            _word.Clear();
            _suggestionsOpen = false;
            Enqueue(() => _typed = string.Empty);
        }
    }

    public static void ForceUninstallAllHooks()
    {
        KeyboardHookManager[] managers;
        lock (Installed) managers = Installed.ToArray();
        foreach (var manager in managers) manager.Stop();
    }

    public void SetEnabled(bool enabled)
    {
        lock (_sync)
        {
            // The hotkey already switched the flag at once; the controller's call then agrees.
            if (_enabled == enabled) return;
            _enabled = enabled;
            EndWord();
        }
    }

    public void SetSinhalaMode(bool sinhala)
    {
        lock (_sync)
        {
            if (_sinhalaMode == sinhala) return;
            _sinhalaMode = sinhala;
            EndWord();
        }
    }

    public void AcceptSuggestionFromPopup(string sinhala)
    {
        lock (_sync)
        {
            var word = TakeWord();
            Enqueue(() => Accept(word, sinhala));
        }
    }

    private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
    {
        try
        {
            if (nCode >= 0)
            {
                var info = Marshal.PtrToStructure<KBDLLHOOKSTRUCT>(lParam);
                // Injected keys, ours included, pass untouched, or the replacements would be
                // converted again.
                if ((info.flags & LLKHF_INJECTED) == 0 && info.vkCode < 256)
                {
                    var vk = (int)info.vkCode;
                    var message = (int)wParam;
                    bool swallow;
                    lock (_sync)
                    {
                        if (message == WM_KEYDOWN || message == WM_SYSKEYDOWN)
                        {
                            swallow = _swallowedDown[vk] = OnKeyDown(vk);
                        }
                        else
                        {
                            swallow = _swallowedDown[vk];
                            _swallowedDown[vk] = false;
                        }
                    }

                    if (swallow) return (IntPtr)1;
                }
            }
        }
        catch (Exception ex)
        {
            // An exception must not leave the hook: the key then passes untouched.
            AppLogger.Error("keyboard-hook", ex);
        }

        return CallNextHookEx(_hook, nCode, wParam, lParam);
    }

    /// <summary>
    /// Runs under _sync for every key pressed (not injected); true swallows the key.
    /// </summary>
    private bool OnKeyDown(int vk)
    {
        var ctrl = IsDown(VK_CONTROL);
        var shift = IsDown(VK_SHIFT);
        var alt = IsDown(VK_MENU);

        if (ctrl && !shift && !alt && vk == VK_SPACE)
        {
            // The flag switches now, so the next key already sees it; the controller's own
            // toggle (tray, toolbar) then calls SetEnabled with the same value.
            _enabled = !_enabled;
            EndWord();
            _uiContext.Post(_ => _controller.ToggleEnabled(), null);
            return true;
        }

        if (!_enabled) return PassInOrder(vk, shift, ctrl, alt);

        if (vk == VK_INSERT && !ctrl && !shift && !alt)
        {
            _sinhalaMode = !_sinhalaMode;
            EndWord();
            _uiContext.Post(_ => _controller.ToggleSinhalaMode(), null);
            return true;
        }

        if (ctrl && shift && !alt && vk == 'C')
        {
            EndWord();
            return true;
        }

        if (!_sinhalaMode || IsModifier(vk)) return PassInOrder(vk, shift, ctrl, alt);

        var letter = ctrl || alt ? '\0' : WordLetter(vk, shift);
        if (letter != '\0' || (vk == VK_BACK && _word.Length > 0 && !ctrl && !alt))
        {
            if (letter != '\0') _word.Append(letter);
            else _word.Length--;
            var word = _word.ToString();
            _suggestionsOpen = word.Length > 0 && Settings.ShowSuggestions;
            Enqueue(() => TypeWord(word));
            return true;
        }

        if (_suggestionsOpen && !ctrl && !shift && !alt && vk >= '1' && vk <= '9')
        {
            var word = TakeWord();
            Enqueue(() => Pick(word, vk - '0'));
            return true;
        }

        if (_suggestionsOpen && vk == VK_ESCAPE)
        {
            _suggestionsOpen = false;
            Enqueue(() => _shown = OnUi(HidePopup));
            return true;
        }

        if ((vk == VK_SPACE || vk == VK_RETURN) && _word.Length > 0 && !ctrl && !alt)
        {
            var word = TakeWord();
            var key = vk == VK_RETURN ? "\n" : " ";
            // The key itself is typed after the word's text, so it can never overtake it.
            Enqueue(() =>
            {
                CommitWord(word);
                _injection.InjectText(key, true);
            });
            return true;
        }

        // Any other key ends the word without correction.
        var passOrdered = PassInOrder(vk, shift, ctrl, alt);
        if (_word.Length > 0 || _suggestionsOpen) EndWord();
        return passOrdered;
    }

    /// <summary>
    /// A key that passes through. While queued work has not reached the application yet, a key
    /// that types text is swallowed and typed again behind that work, so text keeps its order;
    /// other keys pass at once.
    /// </summary>
    private bool PassInOrder(int vk, bool shift, bool ctrl, bool alt)
    {
        if (PendingQueueCount == 0 || ctrl || alt) return false;
        if (vk == VK_BACK)
        {
            Enqueue(() => _injection.BackspaceCharacters(1));
            return true;
        }

        var text = UsText(vk, shift);
        if (text is null) return false;
        Enqueue(() => _injection.InjectText(text, true));
        return true;
    }

    private string TakeWord()
    {
        var word = _word.ToString();
        _word.Clear();
        _suggestionsOpen = false;
        return word;
    }

    /// <summary>
    /// Ends the word as it stands: its text stays and the next letter starts a new word.
    /// </summary>
    private void EndWord()
    {
        TakeWord();
        Enqueue(FinishWord);
    }

    private void Enqueue(Action work)
    {
        Interlocked.Increment(ref _pending);
        _queue.Add(work);
    }

    private void RunQueue()
    {
        foreach (var work in _queue.GetConsumingEnumerable())
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                _lastQueueError = ex.Message;
                AppLogger.Error("keyboard-queue", ex);
            }
            finally
            {
                Interlocked.Decrement(ref _pending);
            }
        }
    }

    // ── Queue thread ───────────────────────────────────────────────────────

    private void TypeWord(string word)
    {
        var legacy = !Settings.UseUnicodeMode;
        Retype(Output(_transliterator.Convert(word), legacy), legacy);
        var show = word.Length > 0 && Settings.ShowSuggestions;
        _shown = OnUi(() => show ? _popup.ShowSuggestions(word) : HidePopup());
    }

    private void CommitWord(string word)
    {
        if (SinhalaAutoCorrect.Instance.IsEnabled)
        {
            var unicode = _transliterator.Convert(word);
            var corrected = SinhalaAutoCorrect.Instance.Correct(unicode);
            if (corrected != unicode)
            {
                var legacy = !Settings.UseUnicodeMode;
                Retype(Output(corrected, legacy), legacy);
            }
        }

        FinishWord();
    }

    private void Pick(string word, int number)
    {
        if (number <= _shown.Length)
        {
            Accept(word, _shown[number - 1]);
            return;
        }

        // No such suggestion: the digit ends the word and is typed like any other key.
        FinishWord();
        _injection.InjectText(((char)('0' + number)).ToString(), true);
    }

    private void Accept(string word, string sinhala)
    {
        var legacy = !Settings.UseUnicodeMode;
        Retype(Output(sinhala, legacy) + (Settings.AutoSpaceAfterConversion ? " " : string.Empty), legacy);
        if (Settings.LearningEnabled)
            SinhalaAutoCorrect.Instance.RecordAcceptedCorrection(word, sinhala);
        FinishWord();
    }

    private void FinishWord()
    {
        _typed = string.Empty;
        _shown = OnUi(HidePopup);
    }

    /// <summary>
    /// Runs popup work on the UI thread and waits for it (Send, not Post), so the popup changes in
    /// the order of the keys and a digit picks from the list that is on screen.
    /// </summary>
    private string[] OnUi(Func<string[]> work)
    {
        string[] result = Array.Empty<string>();
        _uiContext.Send(_ => result = work(), null);
        return result;
    }

    private string[] HidePopup()
    {
        _popup.HideSuggestions();
        return Array.Empty<string>();
    }

    /// <summary>
    /// Replaces the word's text on screen with newText; only the part after what both share is
    /// deleted and typed again.
    /// </summary>
    private void Retype(string newText, bool legacy)
    {
        var same = 0;
        while (same < _typed.Length && same < newText.Length && _typed[same] == newText[same]) same++;
        if (same < _typed.Length || same < newText.Length)
            _injection.ReplaceText(_typed.Substring(same), newText.Substring(same), legacy);
        _typed = newText;
    }

    private string Output(string unicode, bool legacy) => legacy ? _transliterator.ConvertToLegacy(unicode) : unicode;

    // ── Keys ───────────────────────────────────────────────────────────────

    private static bool IsDown(int vk) => (GetAsyncKeyState(vk) & 0x8000) != 0;

    private static bool IsModifier(int vk) =>
        vk is VK_SHIFT or VK_CONTROL or VK_MENU or VK_CAPITAL or 0x5B or 0x5C or (>= 0xA0 and <= 0xA5);

    /// <summary>
    /// The letter a key adds to the word: a-z and A-Z, where Shift and Caps Lock decide the case
    /// (it matters: "ta" is ට, "Ta" is ඨ), and the apostrophe (as in "ga'").
    /// </summary>
    private static char WordLetter(int vk, bool shift)
    {
        if (vk is >= 'A' and <= 'Z')
        {
            var upper = shift != ((GetKeyState(VK_CAPITAL) & 1) != 0);
            return upper ? (char)vk : char.ToLowerInvariant((char)vk);
        }

        return vk == VK_OEM_7 && !shift ? '\'' : '\0';
    }

    /// <summary>
    /// The text a key types on a US layout, or null for a key that types none.
    /// </summary>
    private static string? UsText(int vk, bool shift)
    {
        if (vk is VK_SPACE) return " ";
        if (vk is VK_RETURN) return "\n";
        if (vk is VK_TAB) return "\t";
        if (vk is >= 'A' and <= 'Z') return WordLetter(vk, shift).ToString();
        if (vk is >= '0' and <= '9') return shift ? DigitsShifted[vk - '0'].ToString() : ((char)vk).ToString();
        var oem = Array.IndexOf(OemKeys, vk);
        return oem < 0 ? null : (shift ? OemShifted[oem] : OemPlain[oem]).ToString();
    }
}
