/*
 * Plain data carriers. LicenseInfo holds the activated licence's details. LicenseActivationResult
 * wraps a success flag, a message and an optional licence. CorrectionHistoryRecord pairs a Latin
 * string with a Sinhala string and a creation time.
 */
namespace SinKey.Core;

/// <summary>
/// The activated licence as LicenseManager keeps it (XmlSerializer writes it to license.dat).
/// </summary>
public class LicenseInfo
{
    public string? LicenseKey { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerEmail { get; set; }
    public DateTime ActivationDate { get; set; }
    public string? HardwareId { get; set; }
    public bool IsActivated { get; set; }
    public string? PlanCode { get; set; }
    public string? PlanName { get; set; }
    public DateTime? ExpiresAtUtc { get; set; }
    public DateTime? LastValidatedUtc { get; set; }
    public int MaxDevices { get; set; }
    public bool ServerValidated { get; set; }
    public string? DeviceName { get; set; }
}

public class LicenseActivationResult
{
    public bool Success { get; set; }
    /// <summary>
    /// Defaults to empty, so Message is not null unless a caller assigns null.
    /// </summary>
    public string Message { get; set; } = string.Empty;
    public LicenseInfo? License { get; set; }

    public static LicenseActivationResult Ok(LicenseInfo license, string message) =>
        new LicenseActivationResult { Success = true, Message = message, License = license };

    /// <summary>
    /// Fail leaves License null, so a result with Success false carries no licence; Ok sets both.
    /// </summary>
    public static LicenseActivationResult Fail(string message) =>
        new LicenseActivationResult { Success = false, Message = message };
}

public class CorrectionHistoryRecord
{
    public long Id { get; set; }
    public string TypedLatin { get; set; } = string.Empty;
    public string SelectedSinhala { get; set; } = string.Empty;
    public DateTime CreatedUtc { get; set; }
}
