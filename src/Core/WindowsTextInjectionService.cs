/*
 * Types text into whichever window has keyboard focus by building batches of synthetic keyboard
 * events and submitting each batch in one user32 SendInput call. Public methods take the instance
 * lock, build INPUT lists through AddTextInputs, MakeVk and MakeUni, then hand them to Flush. In
 * Unicode mode each UTF-16 unit becomes a KEYEVENTF_UNICODE event; legacy mode presses real
 * virtual keys for characters found in LegacyKeyMap, tracking Shift and compensating for Caps Lock
 * and a physically held Shift, and uses Unicode events for everything else. When InjectText throws
 * while building or sending, it pastes the text through the clipboard instead.
 */
using System.Runtime.InteropServices;

namespace SinKey.Core;

public sealed class WindowsTextInjectionService : ITextInjectionService
{
    private const uint INPUT_KEYBOARD = 1;
    private const uint KEYEVENTF_KEYUP = 0x0002;
    private const uint KEYEVENTF_UNICODE = 0x0004;
    private const uint VK_BACK = 0x08;
    private const ushort VK_SHIFT = 0x10;
    private const int VK_CAPITAL = 0x14;

    [DllImport("user32.dll")]
    private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

    [DllImport("user32.dll")]
    private static extern short GetAsyncKeyState(int vKey);

    [DllImport("user32.dll")]
    private static extern short GetKeyState(int nVirtKey);

    /// <summary>
    /// Per-instance lock that serializes every batch, so one call's backspaces and retyped text
    /// cannot interleave with another call's events.
    /// </summary>
    private readonly object _sync = new();

    /// <summary>
    /// Maps each supported ASCII character to a virtual key plus whether Shift is needed; 'a' and
    /// 'A' share key 0x41 and differ only in the flag, and both '\n' and '\r' press Enter.
    /// </summary>
    private static readonly Dictionary<char, (ushort vk, bool shift)> LegacyKeyMap = new()
    {
        { 'a', (0x41, false) }, { 'b', (0x42, false) }, { 'c', (0x43, false) }, { 'd', (0x44, false) }, { 'e', (0x45, false) }, { 'f', (0x46, false) }, { 'g', (0x47, false) }, { 'h', (0x48, false) }, { 'i', (0x49, false) }, { 'j', (0x4A, false) }, { 'k', (0x4B, false) }, { 'l', (0x4C, false) }, { 'm', (0x4D, false) }, { 'n', (0x4E, false) }, { 'o', (0x4F, false) }, { 'p', (0x50, false) }, { 'q', (0x51, false) }, { 'r', (0x52, false) }, { 's', (0x53, false) }, { 't', (0x54, false) }, { 'u', (0x55, false) }, { 'v', (0x56, false) }, { 'w', (0x57, false) }, { 'x', (0x58, false) }, { 'y', (0x59, false) }, { 'z', (0x5A, false) },
        { 'A', (0x41, true) }, { 'B', (0x42, true) }, { 'C', (0x43, true) }, { 'D', (0x44, true) }, { 'E', (0x45, true) }, { 'F', (0x46, true) }, { 'G', (0x47, true) }, { 'H', (0x48, true) }, { 'I', (0x49, true) }, { 'J', (0x4A, true) }, { 'K', (0x4B, true) }, { 'L', (0x4C, true) }, { 'M', (0x4D, true) }, { 'N', (0x4E, true) }, { 'O', (0x4F, true) }, { 'P', (0x50, true) }, { 'Q', (0x51, true) }, { 'R', (0x52, true) }, { 'S', (0x53, true) }, { 'T', (0x54, true) }, { 'U', (0x55, true) }, { 'V', (0x56, true) }, { 'W', (0x57, true) }, { 'X', (0x58, true) }, { 'Y', (0x59, true) }, { 'Z', (0x5A, true) },
        { '0', (0x30, false) }, { '1', (0x31, false) }, { '2', (0x32, false) }, { '3', (0x33, false) }, { '4', (0x34, false) }, { '5', (0x35, false) }, { '6', (0x36, false) }, { '7', (0x37, false) }, { '8', (0x38, false) }, { '9', (0x39, false) },
        { '!', (0x31, true) }, { '@', (0x32, true) }, { '#', (0x33, true) }, { '$', (0x34, true) }, { '%', (0x35, true) }, { '^', (0x36, true) }, { '&', (0x37, true) }, { '*', (0x38, true) }, { '(', (0x39, true) }, { ')', (0x30, true) },
        { ',', (0xBC, false) }, { '<', (0xBC, true) }, { '.', (0xBE, false) }, { '>', (0xBE, true) }, { '/', (0xBF, false) }, { '?', (0xBF, true) }, { ';', (0xBA, false) }, { ':', (0xBA, true) }, { '[', (0xDB, false) }, { '{', (0xDB, true) }, { ']', (0xDD, false) }, { '}', (0xDD, true) }, { '-', (0xBD, false) }, { '_', (0xBD, true) }, { '=', (0xBB, false) }, { '+', (0xBB, true) }, { '`', (0xC0, false) }, { '~', (0xC0, true) }, { '\\', (0xDC, false) }, { '|', (0xDC, true) },
        { ' ', (0x20, false) }, { '\n', (0x0D, false) }, { '\r', (0x0D, false) }, { '\t', (0x09, false) }
    };

    public void InjectText(string text, bool legacyMode)
    {
        // Null or empty text sends nothing and never reaches the clipboard fallback.
        if (string.IsNullOrEmpty(text))
            return;

        lock (_sync)
        {
            try
            {
                // Capacity assumes one down and one up event per character; Shift toggles in
                // legacy mode can grow the list past it.
                var inputs = new List<INPUT>(text.Length * 2);
                AddTextInputs(inputs, text, legacyMode);
                Flush(inputs);
            }
            catch
            {
                // The unsent batch is dropped and the whole text is pasted instead; the paste runs
                // while the lock is still held.
                ClipboardPasteFallback(text);
            }
        }
    }

    public void BackspaceCharacters(int count)
    {
        // Zero or negative counts send nothing.
        if (count <= 0)
            return;

        lock (_sync)
        {
            // Each Backspace is a down/up pair, so a count of 3 yields 6 events in one SendInput
            // call.
            var inputs = new List<INPUT>(count * 2);
            for (var i = 0; i < count; i++)
            {
                inputs.Add(MakeVk(VK_BACK, false));
                inputs.Add(MakeVk(VK_BACK, true));
            }

            Flush(inputs);
        }
    }

    public void ReplaceText(string previousText, string newText, bool legacyMode)
    {
        lock (_sync)
        {
            // Null on either side counts as empty; previous "ab" and new "xyz" give 4 Backspace
            // events followed by 6 Unicode events, all sent together in one batch.
            var list = new List<INPUT>((previousText?.Length ?? 0) * 2 + (newText?.Length ?? 0) * 2);
            var previousLength = previousText?.Length ?? 0;

            for (var i = 0; i < previousLength; i++)
            {
                list.Add(MakeVk(VK_BACK, false));
                list.Add(MakeVk(VK_BACK, true));
            }

            if (!string.IsNullOrEmpty(newText))
            {
                AddTextInputs(list, newText, legacyMode);
            }

            Flush(list);
        }
    }

    /// <summary>
    /// Appends events for text to list without sending them, so callers can put Backspaces ahead of
    /// them in the same batch.
    /// </summary>
    private void AddTextInputs(List<INPUT> list, string text, bool legacyMode)
    {
        // '\r' and '\n' each type Enter in legacy mode, so a CR LF line break is typed once.
        if (legacyMode) text = text.Replace("\r\n", "\n");
        // Tracks the Shift state this batch has produced; it starts released because a held
        // physical Shift is lifted first.
        var shiftDown = false;
        // A physically held Shift is sampled once; lifting it up front stops it from shifting
        // mapped keys, and it is pressed again at the end to restore the user's state.
        var originalShiftDown = legacyMode && IsShiftDown();

        if (originalShiftDown)
            list.Add(MakeVk(VK_SHIFT, true));

        // Caps Lock is sampled once per batch, so a toggle during the batch is not seen.
        var capsLockOn = legacyMode && IsCapsLockOn();

        foreach (var ch in text)
        {
            // Outside legacy mode, or for a character with no map entry such as any non-ASCII
            // letter, the Unicode path is used.
            if (legacyMode && LegacyKeyMap.TryGetValue(ch, out var mapping))
            {
                var targetShift = GetTargetShiftForLegacyKey(mapping.vk, mapping.shift, capsLockOn);
                // Shift changes only when the needed state differs, so "AB" yields Shift down, A,
                // B, then a single Shift up after the loop.
                SetShiftState(list, ref shiftDown, targetShift);
                list.Add(MakeVk(mapping.vk, false));
                list.Add(MakeVk(mapping.vk, true));
            }
            else
            {
                // wScan carries one UTF-16 code unit, so a surrogate pair goes out as two separate
                // down/up pairs.
                list.Add(MakeUni(ch, false));
                list.Add(MakeUni(ch, true));
            }
        }

        if (legacyMode)
        {
            // Releases any Shift this batch pressed before the user's original Shift is restored.
            SetShiftState(list, ref shiftDown, false);

            if (originalShiftDown)
                list.Add(MakeVk(VK_SHIFT, false));
        }
    }

    private static void Flush(List<INPUT> inputs)
    {
        // Null or empty lists make no system call.
        if (inputs == null || inputs.Count == 0) return;
        // cbSize must equal the native INPUT size, which the explicit union layout below provides;
        // the count of inserted events that SendInput returns is ignored.
        _ = SendInput((uint)inputs.Count, inputs.ToArray(), Marshal.SizeOf<INPUT>());
    }

    /// <summary>
    /// The high bit of GetAsyncKeyState is set while the key is physically down.
    /// </summary>
    private static bool IsShiftDown() => (GetAsyncKeyState(VK_SHIFT) & 0x8000) != 0;
    /// <summary>
    /// The low bit of GetKeyState is set while Caps Lock is toggled on.
    /// </summary>
    private static bool IsCapsLockOn() => (GetKeyState(VK_CAPITAL) & 0x1) != 0;

    private static bool GetTargetShiftForLegacyKey(ushort vk, bool normalShift, bool capsLockOn)
    {
        // Caps Lock inverts case only for letter keys: 'a' with Caps Lock on needs Shift, so that
        // Caps plus Shift gives lowercase, while '1' keeps its normal unshifted state.
        var isLetter = vk >= 0x41 && vk <= 0x5A;
        return isLetter && capsLockOn ? !normalShift : normalShift;
    }

    private static void SetShiftState(List<INPUT> list, ref bool currentShiftDown, bool targetShiftDown)
    {
        if (currentShiftDown == targetShiftDown)
            return;

        // Sends a key-down when Shift must become pressed and a key-up when it must be released.
        list.Add(MakeVk(VK_SHIFT, !targetShiftDown));
        currentShiftDown = targetShiftDown;
    }

    /// <summary>
    /// wVk stays 0 because a KEYEVENTF_UNICODE event carries its character in wScan.
    /// </summary>
    private static INPUT MakeUni(char ch, bool up) => new()
    {
        type = INPUT_KEYBOARD,
        u = new InputUnion
        {
            ki = new KEYBDINPUT
            {
                wVk = 0,
                wScan = ch,
                dwFlags = KEYEVENTF_UNICODE | (up ? KEYEVENTF_KEYUP : 0)
            }
        }
    };

    private static INPUT MakeVk(uint vk, bool up) => new()
    {
        type = INPUT_KEYBOARD,
        u = new InputUnion
        {
            ki = new KEYBDINPUT
            {
                wVk = (ushort)vk,
                wScan = 0,
                dwFlags = up ? KEYEVENTF_KEYUP : 0
            }
        }
    };

    [StructLayout(LayoutKind.Sequential)]
    private struct INPUT
    {
        public uint type;
        public InputUnion u;
    }

    /// <summary>
    /// All members share offset 0, so the union takes the size of its largest member and INPUT
    /// matches the native layout SendInput checks against cbSize; only ki is written here.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct InputUnion
    {
        [FieldOffset(0)] public MOUSEINPUT mi;
        [FieldOffset(0)] public KEYBDINPUT ki;
        [FieldOffset(0)] public HARDWAREINPUT hi;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
        public uint time;
        /// <summary>
        /// A pointer-sized field keeps the layout correct in both 32- and 64-bit processes.
        /// </summary>
        public nint dwExtraInfo;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct MOUSEINPUT
    {
        public int dx, dy, mouseData, dwFlags, time;
        public nint dwExtraInfo;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct HARDWAREINPUT
    {
        public int uMsg;
        public short wParamL, wParamH;
    }

    // ── Clipboard paste fallback ──────────────────────────────────────
    // This saves the current clipboard, copies the text, sends Ctrl+V,
    // then restores the original clipboard.
    private static void ClipboardPasteFallback(string text)
    {
        if (string.IsNullOrEmpty(text)) return;

        // Clipboard calls require an STA thread, so the paste runs on its own thread. The caller
        // waits for it while it holds _sync, so later text cannot overtake the pasted text.
        var thread = new Thread(() =>
        {
            try
            {
                // Save current clipboard
                System.Windows.Forms.IDataObject backup = null;
                // Reading the clipboard is tried up to three times, with 50 ms pauses, because
                // another process may hold it open; if every attempt fails, backup stays null and
                // nothing is restored later.
                for (var retry = 0; retry < 3; retry++)
                {
                    try { backup = System.Windows.Forms.Clipboard.GetDataObject(); break; }
                    catch { if (retry < 2) Thread.Sleep(50); }
                }

                // Copy our text and paste
                System.Windows.Forms.Clipboard.SetText(text);
                // SetText has no retry; if it throws, control drops to the outer catch and no
                // Ctrl+V is sent.
                SendCtrlV();

                // Restore after giving the paste a moment
                if (backup != null)
                {
                    Thread.Sleep(100);
                    for (var retry = 0; retry < 3; retry++)
                    {
                        try
                        {
                            // copy: false means the restored data does not persist after this
                            // application exits; retries are done by this loop rather than by
                            // SetDataObject.
                            System.Windows.Forms.Clipboard.SetDataObject(backup, copy: false, retryTimes: 0, retryDelay: 0);
                            break;
                        }
                        catch { if (retry < 2) Thread.Sleep(50); }
                    }
                }
            }
            catch
            {
                // Best-effort fallback: don't crash the app if clipboard ops fail
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        // A background thread does not keep the process alive at exit if a clipboard call stalls.
        thread.IsBackground = true;
        thread.Start();
        thread.Join();
    }

    private static void SendCtrlV()
    {
        // Ctrl stays down around the V press and all four events go in one batch, so the target
        // receives them as a single Ctrl+V chord.
        var inputs = new List<INPUT>(4)
        {
            MakeVk(0x11, false), // Ctrl down
            MakeVk(0x56, false), // V down
            MakeVk(0x56, true),  // V up
            MakeVk(0x11, true)   // Ctrl up
        };
        Flush(inputs);
    }
}
