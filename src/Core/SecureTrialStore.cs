#nullable enable
using System.Buffers.Binary;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.Json;
using System.Xml.Serialization;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;

namespace SinKey.Core
{
    internal sealed class SecureTrialState
    {
        public int FormatVersion { get; set; }
        public string? TrialId { get; set; }
        public string? DeviceId { get; set; }
        public string? DeviceName { get; set; }
        public long StartUtcTicks { get; set; }
        public long EndUtcTicks { get; set; }
        public long MaxObservedUtcTicks { get; set; }
        public bool HasUsedTrial { get; set; }
        public long Revision { get; set; }
        public TrialAnchorKind ExpectedAnchors { get; set; }
    }
    
    internal sealed class TrialStateLoadResult
    {
        public bool HasState { get; set; }
        public bool IsTampered { get; set; }
        public bool NeedsRepair { get; set; }
        public bool IsLegacyCandidate { get; set; }
        public byte[]? LegacyBytes { get; set; }
        public SecureTrialState? State { get; set; }
        public string? Error { get; set; }
        
        public static TrialStateLoadResult Empty() => new TrialStateLoadResult();
        public static TrialStateLoadResult Tampered(string error) => 
            new TrialStateLoadResult { IsTampered = true, Error = error };
    }
}

namespace SinKey.Core
{
    // PLACEHOLDER (issue 3 replaces it)
    internal sealed class SecureTrialStore
    {
        public SecureTrialStore(string trialFilePath, string deviceId) { DeviceId = deviceId; }
        public string DeviceId { get; }
        public TrialStateLoadResult Load() => TrialStateLoadResult.Empty();
        public void SaveNew(SecureTrialState state) { }
        public void SaveExisting(SecureTrialState state) { }
    }

    internal static class TrialDeviceIdentity
    {
        public static string GetStableDeviceId() => Environment.MachineName;
    }
}
