/*
 * Mutable data holder for a device's trial window and whether it was used.
 */
namespace SinKey.Core;

public class TrialInfo
{
    public string? HardwareId { get; set; }
    public DateTime StartUtc { get; set; }
    public DateTime EndUtc { get; set; }
    public bool HasUsedTrial { get; set; }
    public string? DeviceName { get; set; }
}
