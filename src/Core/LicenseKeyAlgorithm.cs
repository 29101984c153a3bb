using System.Globalization;

namespace SinKey.Core;

/// <summary>
/// SinKey keys: SINKEY-PDDD-DCCC-CCCC-CCCC (22 characters without the dashes). P is the plan
/// (M, Y or L), DDDD the expiry as hexadecimal days after 2025-01-01 UTC (0000 for Lifetime, the
/// only plan without one), and the 11 C characters the check part that binds the key to the
/// buyer's email: base-32 of an HMAC-SHA256 over "email|SINKEYPDDDD" that the Glyphmart licence
/// server makes with its signing secret. That secret is not part of this program, so no key can be
/// made from this code, and offline a key can be shown wrong but never confirmed; LicenseManager
/// takes a key as valid when its licence server confirms it.
/// </summary>
internal static class LicenseKeyAlgorithm
{
    private const string Prefix = "SINKEY";
    private const int KeyLength = 22;
    private const string CheckAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
    private static readonly DateTime ExpiryEpochUtc = new DateTime(2025, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static string NormalizeEmail(string? email) => (email ?? string.Empty).Trim().ToLowerInvariant();

    public static string CleanKey(string? key) => (key ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty).Trim().ToUpperInvariant();

    public static bool TryValidateKeyFormat(string? key, out SinKeyLicensePlan plan, out DateTime? expiresAtUtc)
    {
        plan = SinKeyLicensePlan.Monthly;
        expiresAtUtc = null;
        string cleaned = CleanKey(key);
        if (cleaned.Length != KeyLength || !cleaned.StartsWith(Prefix, StringComparison.Ordinal) ||
            !int.TryParse(cleaned.Substring(7, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int days) ||
            cleaned.Substring(11).Any(c => CheckAlphabet.IndexOf(c) < 0))
        {
            return false;
        }

        switch (cleaned[6])
        {
            case 'M': plan = SinKeyLicensePlan.Monthly; break;
            case 'Y': plan = SinKeyLicensePlan.Yearly; break;
            case 'L': plan = SinKeyLicensePlan.Lifetime; break;
            default: return false;
        }

        if ((plan == SinKeyLicensePlan.Lifetime) != (days == 0))
        {
            return false;
        }

        expiresAtUtc = days == 0 ? null : ExpiryEpochUtc.AddDays(days);
        return true;
    }

    /// <summary>
    /// The key must be well formed and its check part must be the licence server's HMAC over this
    /// email and the key's first 11 characters. Without the server's signing secret the second part
    /// cannot be confirmed here, so every key is rejected offline.
    /// </summary>
    public static bool TryValidateCommercialKey(string? key, string? email, out SinKeyLicensePlan plan, out DateTime? expiresAtUtc)
    {
        TryValidateKeyFormat(key, out plan, out expiresAtUtc);
        return false;
    }

    public static string GetPlanDisplayName(SinKeyLicensePlan plan) => plan.ToString();

    public static string GetKeyFormatName(string? key)
    {
        string cleaned = CleanKey(key);
        if (cleaned.Length == KeyLength && cleaned.StartsWith(Prefix, StringComparison.Ordinal)) return "SinKey commercial key";
        if (cleaned.Length == 20 && cleaned.StartsWith("SK25", StringComparison.Ordinal)) return "Legacy SK25 key";
        return "Unknown";
    }
}
