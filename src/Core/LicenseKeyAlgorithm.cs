namespace SinKey.Core;

// PLACEHOLDER (issue 3 replaces it)
internal static class LicenseKeyAlgorithm
{
    public static string NormalizeEmail(string? email) => (email ?? string.Empty).Trim().ToLowerInvariant();
    public static string CleanKey(string? key) => (key ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty).Trim().ToUpperInvariant();
    public static bool TryValidateKeyFormat(string? key, out SinKeyLicensePlan plan, out DateTime? expiresAtUtc) { plan = SinKeyLicensePlan.Monthly; expiresAtUtc = null; return false; }
    public static bool TryValidateCommercialKey(string? key, string? email, out SinKeyLicensePlan plan, out DateTime? expiresAtUtc) { plan = SinKeyLicensePlan.Monthly; expiresAtUtc = null; return false; }
    public static string GetPlanDisplayName(SinKeyLicensePlan plan) => plan.ToString();
    public static string GetKeyFormatName(string? key) => "SinKey";
}
