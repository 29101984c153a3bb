using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SinKey.Core;
using SinKey.Forms;
using Xunit;

namespace SinKey.Tests;

/// <summary>
/// The program as Program.Main runs it past the licence/trial gate: the trial is started the way
/// the splash starts it, then the ApplicationController runs on its own STA thread. Keys go in
/// through the Win32 stand-in's SINKEY_KEYS file and the typed text comes back from SINKEY_TEXT,
/// so the tests run with LD_LIBRARY_PATH=stubs/win32 (built by make -C stubs/win32) under Xvfb.
/// </summary>
public sealed class TypingApp : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "sinkey-typing-" + Guid.NewGuid().ToString("N"));

    public ApplicationController Controller { get; }
    private string KeysFile => Path.Combine(_dir, "keys");
    private string TextFile => Path.Combine(_dir, "text");

    public TypingApp()
    {
        Directory.CreateDirectory(_dir);
        File.WriteAllText(KeysFile, string.Empty);
        Environment.SetEnvironmentVariable("SINKEY_KEYS", KeysFile);
        Environment.SetEnvironmentVariable("SINKEY_TEXT", TextFile);
        Assert.True(TrialManager.StartTrial(out var message), message);

        Controller = UiThread.Run(() => new ApplicationController());
        if (!Controller.GetRuntimeDiagnostics().HookInstalled)
            throw new InvalidOperationException("No keyboard hook: build stubs/win32 and run with LD_LIBRARY_PATH=stubs/win32.");
    }

    public T OnUi<T>(Func<T> work) => UiThread.Run(work);

    public string Text => File.Exists(TextFile) ? File.ReadAllText(TextFile, Encoding.UTF8) : string.Empty;

    /// <summary>
    /// Presses the keys and checks what they leave at the end of the text once typing is done:
    /// the last `replaces` characters replaced by `expected`.
    /// </summary>
    public void Type(string keys, string expected, int replaces = 0)
    {
        var before = Text;
        var want = before.Substring(0, before.Length - replaces) + expected;
        File.AppendAllText(KeysFile, keys);
        Expect(want);
    }

    public void Expect(string want)
    {
        WaitFor(() => Text == want);
        Thread.Sleep(300);
        WaitFor(() => Controller.GetRuntimeDiagnostics().KeyboardQueuePending == 0);
        Assert.Equal(want, Text);
    }

    public static void WaitFor(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10)) Thread.Sleep(20);
    }

    public SuggestionPopup? VisiblePopup() =>
        OnUi(() => Application.OpenForms.OfType<SuggestionPopup>().FirstOrDefault(p => p.Visible));

    public void Dispose()
    {
        KeyboardHookManager.ForceUninstallAllHooks();
        UiThread.Run(Controller.Dispose);
    }
}

public class TypingTests : IClassFixture<TypingApp>
{
    private readonly TypingApp _app;

    public TypingTests(TypingApp app)
    {
        _app = app;
        _app.OnUi(() =>
        {
            var s = _app.Controller.Settings;
            s.UseUnicodeMode = s.ShowSuggestions = s.LearningEnabled = true;
            s.AutoSpaceAfterConversion = false;
            return SinhalaAutoCorrect.Instance.IsEnabled = true;
        });
    }

    [Theory]
    [InlineData("mama ayubowan ", "මම ආයුබෝවන් ")]   // each word replaces its letters; the space follows it
    [InlineData("kaeema{enter}", "කෑම\n")]
    [InlineData("gedharaa{backspace} ", "ගෙදර ")]     // backspace takes the word's last letter
    [InlineData("kaeema {backspace}.", "කෑම.")]         // with no word it reaches the text, in order
    [InlineData("Tata{left}", "ඨට")]                  // case decides the letter
    [InlineData("ga'{left}", "ඟ")]
    [InlineData("kaeem ", "කෑම ")]                    // space corrects the word ...
    [InlineData("kaeem{left}", "කෑම්")]               // ... any other key ends it as typed
    [InlineData("k{ctrl+shift+c}a{left}", "ක්අ")]     // the cleared word stays; a new one starts
    public void TypesSinhala(string keys, string expected) => _app.Type(keys, expected);

    [Fact]
    public void LegacyModeTypesFontCodes()
    {
        _app.OnUi(() => { _app.Controller.ToggleUnicodeMode(); return 0; });   // the toolbar's badge
        try
        {
            _app.Type("amma ", "wïud ");
            _app.Type("Ta{tab} krama{tab}", "G l%u");       // Tab ends a word without autocorrect
            var text = _app.Text;
            new WindowsTextInjectionService().InjectText("\r\n", true);
            _app.Expect(text + "\n");                       // a CR LF line break is one Enter
        }
        finally
        {
            _app.OnUi(() => { _app.Controller.ToggleUnicodeMode(); return 0; });
        }

        _app.Type(" krama{tab}", " ක්‍රම");                 // the Shift typed for G is not held
    }

    [Fact]
    public void HotkeysTurnTypingOffAndToEnglish()
    {
        _app.Type("{ctrl+space}abc ", "abc ");
        Assert.False(_app.OnUi(() => _app.Controller.IsEnabled));
        _app.Type("{ctrl+space}{insert}abc ", "abc ");
        Assert.True(_app.OnUi(() => _app.Controller.IsEnabled));
        Assert.False(_app.OnUi(() => _app.Controller.IsSinhalaMode));
        _app.Type("{insert}ma{left}", "ම");
        Assert.True(_app.OnUi(() => _app.Controller.IsSinhalaMode));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SuggestionsArePickedByNumberOrClick(bool autoSpace)
    {
        _app.OnUi(() => _app.Controller.Settings.AutoSpaceAfterConversion = autoSpace);
        var picked = "ආයුබෝවන්" + (autoSpace ? " " : string.Empty);
        _app.Type("ayub", "අයුබ්");
        Assert.NotNull(_app.VisiblePopup());
        _app.Type("2", picked, "අයුබ්".Length);
        Assert.Null(_app.VisiblePopup());

        _app.Type("ayub{esc}", "අයුබ්");
        Assert.Null(_app.VisiblePopup());
        _app.Type("1", "1");                              // with the list closed a digit is typed

        _app.Type("{left}ayub", "අයුබ්");
        var popup = _app.VisiblePopup()!.Bounds;
        var want = _app.Text.Substring(0, _app.Text.Length - "අයුබ්".Length) + picked;
        Process.Start("xdotool", $"mousemove {popup.Left + popup.Width / 2} {popup.Bottom - 10} click 1")!.WaitForExit();
        _app.Expect(want);                                // the last row, ආයුබෝවන්, is clicked
    }

    [Fact]
    public void ToolbarButtonFiresOnALeftClickThatMovesALittle_NotOnARightClick()
    {
        var toolbar = _app.OnUi(() => Application.OpenForms.OfType<FloatingToolbar>().Single());
        Point Centre(string section) => _app.OnUi(() =>
        {
            var r = (RectangleF)typeof(FloatingToolbar).GetField(section, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(toolbar)!;
            return toolbar.PointToScreen(new Point((int)(r.X + r.Width / 2), (int)(r.Y + r.Height / 2)));
        });
        var (keys, lang) = (Centre("_keysRect"), Centre("_langRect"));
        var (start, sinhala) = _app.OnUi(() => (toolbar.Location, _app.Controller.IsSinhalaMode));

        // A right click on the language section, then a left press on Keys that moves 2 px.
        Process.Start("xdotool", $"mousemove {lang.X} {lang.Y} click 3 sleep 0.3 mousemove {keys.X} {keys.Y} " +
                                 $"mousedown 1 sleep 0.2 mousemove {keys.X + 2} {keys.Y + 1} sleep 0.2 mouseup 1")!.WaitForExit();
        TypingApp.WaitFor(() => _app.OnUi(() => Application.OpenForms.OfType<KeyMapForm>().Any(f => f.Visible)));
        _app.OnUi(() =>
        {
            var map = Application.OpenForms.OfType<KeyMapForm>().SingleOrDefault(f => f.Visible);
            map?.Close();
            Assert.NotNull(map);
            Assert.Equal(start, toolbar.Location);
            Assert.Equal(sinhala, _app.Controller.IsSinhalaMode);
            return 0;
        });
    }

    [Fact]
    public void TakenSuggestionsAreLearned()
    {
        SinhalaAutoCorrect.Instance.SetLearningStores(new SqliteUserLearningStore());
        _app.Type("ma1", "ම");
        TypingApp.WaitFor(() => new SqliteUserLearningStore().GetRecent(10).Any(r => r.TypedLatin == "ma" && r.SelectedSinhala == "ම"));
        Assert.Contains(new SqliteUserLearningStore().GetRecent(10), r => r.TypedLatin == "ma" && r.SelectedSinhala == "ම");
        _app.Type("ma ", "ම ");                       // Correct() keeps it instead of මම
    }

    [Fact]
    public void DiagnosticsFollowTheHook()
    {
        _app.Type("ma{left}", "ම");
        var report = _app.Controller.GetRuntimeDiagnostics().ToMultilineReport();
        Assert.Contains("- Hook Installed: True", report);
        Assert.Contains("- Keyboard Queue Pending: 0", report);
        Assert.Contains("- Keyboard Queue Error: None", report);

        var hook = (KeyboardHookManager)typeof(ApplicationController)
            .GetField("_hookManager", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(_app.Controller)!;
        KeyboardHookManager.ForceUninstallAllHooks();
        try
        {
            Assert.Contains("FAIL: Keyboard hook is not installed.", _app.Controller.RunHealthCheck());
            _app.Type("ma{left}", "ma");
        }
        finally
        {
            _app.OnUi(() => { hook.Start(); return 0; });
        }

        _app.Type("ma{left}", "ම");
    }

    [Fact]
    public void QueueErrorsAreKeptAndTypingGoesOn()
    {
        var popup = _app.OnUi(() => new SuggestionPopup(_app.Controller.Transliterator));
        var broken = _app.OnUi(() => new KeyboardHookManager(_app.Controller.Transliterator, popup, _app.Controller, new NoInput()));
        _app.OnUi(() => { broken.Start(); return 0; });   // on top of the program's hook, so it sees keys first
        try
        {
            _app.Type("a", string.Empty);
            TypingApp.WaitFor(() => broken.PendingQueueCount == 0);
            Assert.Equal("no input", broken.LastQueueError);
        }
        finally
        {
            _app.OnUi(() => { broken.Stop(); popup.Dispose(); return 0; });
        }

        _app.Type("ma{left}", "ම");
    }

    private sealed class NoInput : ITextInjectionService
    {
        public void InjectText(string text, bool legacyMode) => throw new InvalidOperationException("no input");
        public void BackspaceCharacters(int count) => throw new InvalidOperationException("no input");
        public void ReplaceText(string previousText, string newText, bool legacyMode) => throw new InvalidOperationException("no input");
    }
}
