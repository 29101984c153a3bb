/*
 * Drives the real tray forms on a UI thread and asserts on their controls found by name or type.
 * Most tests start an ApplicationController through StartController, which opens the trial first
 * and fails the test if it cannot. The covered flows are the converter, diagnostics, saving
 * settings, virtual keyboard search and copy, the key map list and its toggle, and the Singlish
 * reference popup. Several tests change shared state: the controller's settings, the settings
 * file, the Run registry key, SinhalaAutoCorrect.Instance and ThemeManager.Current. Each of these
 * tests restores it in a finally block so later tests see the values they expect.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SinKey.Core;
using SinKey.Forms;
using Xunit;

namespace SinKey.Tests;

/// <summary>
/// The tray windows, run headless under Xvfb in the fresh data folder the test run sets
/// (HOME / XDG_DATA_HOME). The controller starts behind the trial gate, as after the splash.
/// </summary>
public class WindowTests
{
    /// <summary>
    /// The per-user startup key where saving with Run on startup writes the SinKey value.
    /// </summary>
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    /// <summary>
    /// Without a started trial the controller is not usable, so the trial start must succeed and
    /// its message explains a failure.
    /// </summary>
    private static ApplicationController StartController()
    {
        Assert.True(TrialManager.StartTrial(out var message), message);
        return new ApplicationController();
    }

    /// <summary>
    /// Searches all nested controls; Single fails the test if the name matches none or more than
    /// one.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control =>
        (T)parent.Controls.Find(name, true).Single();

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ConverterTurnsSinglishIntoSinhalaWordByWord(bool unicode)
    {
        UiThread.Run(() =>
        {
            using var controller = StartController();
            var settings = controller.Settings;
            settings.UseUnicodeMode = unicode;
            try
            {
                using var form = new ExtraOptionsForm(controller.Transliterator, settings, controller);
                Find<TextBox>(form, "txtSinglish").Text = "ayubowan mama";
                // In legacy mode the form is expected to show the Unicode result passed through
                // ConvertToLegacy.
                var expected = unicode ? "ආයුබෝවන් මම" : controller.Transliterator.ConvertToLegacy("ආයුබෝවන් මම");
                // Only setting the input text is needed; the output updates with no button press.
                Assert.Equal(expected, Find<TextBox>(form, "txtSinhala").Text);
            }
            finally
            {
                // The settings object is shared through the controller, so the mode is put back to
                // Unicode whichever case ran.
                settings.UseUnicodeMode = true;
            }
        });
    }

    [Fact]
    public void ExtraToolsShowDiagnosticsWithHealthCheck()
    {
        UiThread.Run(() =>
        {
            using var controller = StartController();
            using var form = new ExtraOptionsForm(controller.Transliterator, controller.Settings, controller);
            // The diagnostics text, including the health check lines, is already filled in when
            // the form is constructed.
            var text = Find<TextBox>(form, "txtDiagnostics").Text;
            Assert.Contains("SinKey Runtime Diagnostics", text);
            Assert.Contains("PASS: App data directory is writable.", text);
        });
    }

    [Fact]
    public void SettingsSaveWritesFileRunValueAndTakesEffect()
    {
        UiThread.Run(() =>
        {
            // Windows always has the Run key; Mono's emulated registry starts empty.
            Registry.CurrentUser.CreateSubKey(RunKey)!.Dispose();
            using var controller = StartController();
            try
            {
                using var form = new SettingsForm(controller.Settings, controller);
                form.Show();
                Find<CheckBox>(form, "chkSuggestions").Checked = false;
                Find<CheckBox>(form, "chkAutoCorrect").Checked = false;
                Find<NumericUpDown>(form, "numMaxDistance").Value = 3;
                Find<CheckBox>(form, "chkRunOnStartup").Checked = true;
                Find<ComboBox>(form, "cmbChannel").SelectedItem = "beta";
                Find<ComboBox>(form, "cmbTheme").SelectedItem = "white";
                Find<Button>(form, "btnSave").PerformClick();

                // Reloading from disk shows the values were written to the settings file, not just
                // kept in memory.
                var saved = AppSettings.Load();
                Assert.False(saved.ShowSuggestions);
                Assert.False(saved.AutoCorrectEnabled);
                Assert.Equal(3, saved.AutoCorrectMaxDistance);
                Assert.True(saved.RunOnStartup);
                Assert.Equal("beta", saved.UpdateChannel);
                Assert.Equal("white", saved.ToolbarTheme);
                using (var run = Registry.CurrentUser.OpenSubKey(RunKey))
                    Assert.NotNull(run!.GetValue("SinKey"));
                // Saving also pushes the new values into the live autocorrect singleton and the
                // theme manager.
                Assert.False(SinhalaAutoCorrect.Instance.IsEnabled);
                Assert.Equal(3, SinhalaAutoCorrect.Instance.MaxEditDistance);
                Assert.Equal(ThemeVariant.White, ThemeManager.Current);
                // A successful save closes and disposes the form.
                Assert.True(form.IsDisposed);
            }
            finally
            {
                // Undoes every change: removes the Run value, resets the theme, deletes the
                // settings file and puts autocorrect back to enabled with distance 2.
                controller.ApplyRunOnStartup(false);
                controller.UpdateToolbarTheme("dark");
                File.Delete(AppPaths.GetSettingsJsonFilePath());
                SinhalaAutoCorrect.Instance.IsEnabled = true;
                SinhalaAutoCorrect.Instance.MaxEditDistance = 2;
            }
        });
    }

    [Fact]
    public void VirtualKeyboardSearchesAndCopiesTheCharacter()
    {
        UiThread.Run(() =>
        {
            using var controller = StartController();
            controller.ShowVirtualKeyboard();
            using var form = Application.OpenForms.OfType<VirtualKeyboardForm>().Single();
            // The search box, copy button and labels sit one level below the form, so the direct
            // children's children are flattened into one list.
            var controls = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToList();
            var search = controls.OfType<TextBox>().Single();
            var copy = controls.OfType<Button>().Single();
            var labels = controls.OfType<Label>().ToList();
            var tabs = form.Controls.OfType<TabControl>().Single();

            // Types a query, pumps events until the current tab's grid shows exactly one row,
            // selects that row, clicks Copy and returns the clipboard text.
            string CopySelected(string query)
            {
                search.Text = query;
                var grid = tabs.SelectedTab.Controls.OfType<DataGridView>().Single();
                TypingApp.WaitFor(() => { Application.DoEvents(); return grid.Rows.Count == 1; });
                grid.CurrentCell = grid.Rows[0].Cells[0];
                copy.PerformClick();
                Application.DoEvents();
                return Clipboard.GetText();
            }

            // The expected text includes a zero-width joiner (U+200D) between the virama and the
            // following letter.
            Assert.Equal("ක්\u200Dර", CopySelected("kra"));
            tabs.SelectedIndex = 2;                               // Unicode Characters
            Assert.Equal("ං", CopySelected("Anusvara"));
            var status = labels.Single(l => l.Text == "Copied: ං");
            // The "Copied" status must be visible and fit between the search box on its left and
            // the Copy button on its right.
            Assert.True(status.Visible && status.Right <= copy.Left && status.Left >= search.Right, $"{status.Bounds}");

            controls.OfType<ComboBox>().Single().SelectedItem = "Dark";
            // After switching to Dark, the Search and Theme labels must end up with the same text
            // colour.
            Assert.Equal(labels.Single(l => l.Text == "Search").ForeColor, labels.Single(l => l.Text == "Theme").ForeColor);
        });
    }

    [Fact]
    public void KeyMapListsEveryKeyBesideItsSinhala()
    {
        UiThread.Run(() =>
        {
            var transliterator = new SinhalaTransliterator(new AppSettings());
            using var form = new KeyMapForm(transliterator);
            // One list row per key map entry, each pairing its Latin key with the Sinhala it
            // produces.
            var rows = form.Controls.OfType<ListBox>().Single().Items.Cast<KeyMapForm.KeyMapRow>().ToList();
            Assert.Equal(transliterator.GetKeyMap().Length, rows.Count);
            Assert.Equal("ක්\u200Dර", rows.First(r => r.Latin == "kra").Sinhala);
        });
    }

    [Fact]
    public void KeysClickThatTookTheFocusClosesTheMapInsteadOfReopening()
    {
        UiThread.Run(() =>
        {
            using var controller = StartController();
            controller.ShowKeyMap();
            using var map = Application.OpenForms.OfType<KeyMapForm>().Single();
            Assert.True(map.Visible);

            // Pressing Keys on the toolbar first takes the focus from the map, then runs ShowKeyMap.
            typeof(Form).GetMethod("OnDeactivate", BindingFlags.Instance | BindingFlags.NonPublic)!
                .Invoke(map, [EventArgs.Empty]);
            Assert.False(map.Visible);
            controller.ShowKeyMap();
            // A ShowKeyMap right after the deactivation counts as the same click and leaves the
            // map closed.
            Assert.False(map.Visible);

            // After enough time has passed, ShowKeyMap is treated as a new request and shows the
            // map again.
            Thread.Sleep(500);
            controller.ShowKeyMap();
            Assert.True(map.Visible);
        });
    }

    [Fact]
    public void SinglishReferenceTeachesWhatTypingProduces()
    {
        var transliterator = new SinhalaTransliterator(new AppSettings());
        // Every Singlish/Sinhala pair the reference shows must be exactly what the transliterator
        // produces for that input.
        foreach (var (_, cells) in SinglishRefPopup.Sections)
        foreach (var (singlish, sinhala) in cells)
            Assert.True(sinhala == transliterator.Convert(singlish), $"{singlish} types {transliterator.Convert(singlish)}, not {sinhala}");
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SinglishReferenceShowsBelowItsAnchorAndStaysOnScreen(bool anchorAtBottomRight)
    {
        UiThread.Run(() =>
        {
            var area = Screen.PrimaryScreen!.WorkingArea;
            using var anchor = new Form { StartPosition = FormStartPosition.Manual, Size = new Size(300, 200) };
            // The anchor sits either at the working area's top-left or flush with its bottom-right
            // corner.
            anchor.Location = anchorAtBottomRight ? new Point(area.Right - 300, area.Bottom - 200) : area.Location;
            anchor.Show();
            using var popup = new SinglishRefPopup();
            popup.ShowBelow(anchor);

            // In both cases the popup must lie wholly inside the working area.
            Assert.True(area.Contains(popup.Bounds), $"{popup.Bounds} is off {area}");
            // Only with room below is the exact placement checked: directly under the anchor with
            // left edges aligned.
            if (!anchorAtBottomRight) Assert.True(popup.Top >= anchor.Bottom && popup.Left == anchor.Left);
        });
    }
}
