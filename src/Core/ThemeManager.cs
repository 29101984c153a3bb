/*
 * Holds one process-wide theme (dark or white) in static state and maps semantic UI roles to
 * colors for it. SetTheme stores a new variant and raises ThemeChanged only when the variant
 * actually changes. The string overload picks White only for the exact, case-sensitive name
 * "white"; every other name, including null, selects Dark. Each color property is evaluated on
 * every read through GetColor, so a caller that caches a Color keeps the old theme's value until
 * it reads the property again after ThemeChanged.
 */
using System.Drawing;

namespace SinKey.Core;

/// <summary>
/// Centralized theme state for SinKey PRO.
/// </summary>
public static class ThemeManager
{
    /// <summary>
    /// The application starts in the dark theme until SetTheme is called.
    /// </summary>
    private static ThemeVariant _current = ThemeVariant.Dark;

    /// <summary>Currently active theme.</summary>
    public static ThemeVariant Current => _current;

    /// <summary>Raised after the theme changes. Subscribers should invalidate / redraw.</summary>
    public static event Action<ThemeVariant>? ThemeChanged;

    /// <summary>Set the active theme.</summary>
    public static void SetTheme(ThemeVariant variant)
    {
        // Setting the same variant again returns early, so subscribers never get redundant redraw
        // notifications.
        if (_current == variant) return;
        _current = variant;
        // The field is updated before the event fires, so handlers that read any accessor already
        // see the new theme's colors; handlers run synchronously on the calling thread.
        ThemeChanged?.Invoke(variant);
    }

    /// <summary>Set theme by string name.</summary>
    public static void SetTheme(string name) =>
        SetTheme(name == "white" ? ThemeVariant.White : ThemeVariant.Dark);

    // ── Shared semantic accessors ─────────────────────────────────────

    public static Color SurfaceBg => GetColor(
        dark: Color.FromArgb(30, 41, 59),
        white: Color.FromArgb(235, 237, 242));

    public static Color SurfaceBorder => GetColor(
        dark: Color.FromArgb(51, 65, 85),
        white: Color.FromArgb(200, 203, 212));

    public static Color CardFill => GetColor(
        dark: Color.FromArgb(51, 65, 85),
        white: Color.FromArgb(220, 222, 228));

    public static Color CardBorder => GetColor(
        dark: Color.FromArgb(71, 85, 105),
        white: Color.FromArgb(190, 193, 202));

    public static Color HeadingText => GetColor(
        dark: Color.FromArgb(248, 250, 252),
        white: Color.FromArgb(30, 32, 38));

    public static Color MutedText => GetColor(
        dark: Color.FromArgb(148, 163, 184),
        white: Color.FromArgb(95, 98, 105));

    public static Color AccentText => GetColor(
        dark: Color.FromArgb(96, 165, 250),
        white: Color.FromArgb(26, 115, 232));

    public static Color SuggestionBg => GetColor(
        dark: Color.FromArgb(20, 30, 48),
        white: Color.FromArgb(245, 246, 250));

    public static Color SuggestionHoverBg => GetColor(
        dark: Color.FromArgb(40, 55, 80),
        white: Color.FromArgb(230, 232, 238));

    public static Color SuggestionText => GetColor(
        dark: Color.FromArgb(230, 235, 245),
        white: Color.FromArgb(30, 32, 38));

    public static Color CloseButtonBg => GetColor(
        dark: Color.FromArgb(60, 70, 90),
        white: Color.FromArgb(200, 203, 212));

    public static Color CloseButtonHoverBg => GetColor(
        dark: Color.FromArgb(80, 95, 120),
        white: Color.FromArgb(180, 183, 192));

    public static Color ScrollbarBg => GetColor(
        dark: Color.FromArgb(40, 50, 70),
        white: Color.FromArgb(210, 213, 220));

    public static Color ScrollbarThumb => GetColor(
        dark: Color.FromArgb(70, 85, 110),
        white: Color.FromArgb(180, 183, 192));

    public static Color ShadowColor => GetColor(
        dark: Color.FromArgb(15, 23, 42),
        white: Color.FromArgb(160, 160, 170));

    /// <summary>
    /// Unlike the other accessors this returns a hex color string rather than a Color.
    /// </summary>
    public static string ToolbarSinhalaColor => _current == ThemeVariant.Dark ? "#ffffff" : "#1a5fc4";

    /// <summary>
    /// Chooses between the two supplied colors by the current variant at the moment of the read, so
    /// a property returns a different value after each SetTheme.
    /// </summary>
    private static Color GetColor(Color dark, Color white) =>
        _current == ThemeVariant.Dark ? dark : white;
}
