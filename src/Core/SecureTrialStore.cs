/*
 * Persists one signed trial record in two places and reconciles the two copies when loading.
 * SecureTrialState is the record, serialized as JSON. Protect frames it with a prefix, a length
 * and an HMAC, and Save writes the identical bytes to the file and then to the registry. Load
 * reads both copies, checks each with Unprotect, then accepts, picks or rejects them and reports
 * the outcome as flags in a TrialStateLoadResult. TrialDeviceIdentity builds the hashed device id
 * that the caller stores in the record and compares against on later loads.
 */
#nullable enable
using System.Buffers.Binary;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Xml.Serialization;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;

namespace SinKey.Core
{
    /// <summary>
    /// TrialManager accepts a loaded state only when FormatVersion is 2, Revision is at least 1,
    /// TrialId parses as a 32-digit "N" Guid and the end ticks minus the start ticks equal the
    /// trial period.
    /// </summary>
    internal sealed class SecureTrialState
    {
        public int FormatVersion { get; set; }
        public string? TrialId { get; set; }
        public string? DeviceId { get; set; }
        public string? DeviceName { get; set; }
        public long StartUtcTicks { get; set; }
        public long EndUtcTicks { get; set; }
        /// <summary>
        /// This is the highest clock reading that has been saved. It is only ever raised through
        /// Math.Max, and it lets a later load spot a clock that was set back.
        /// </summary>
        public long MaxObservedUtcTicks { get; set; }
        public bool HasUsedTrial { get; set; }
        /// <summary>
        /// Each checkpoint save increments it. When the file and the registry hold the same trial,
        /// Load prefers the copy with the higher value.
        /// </summary>
        public long Revision { get; set; }
        /// <summary>
        /// These flags name the places where a copy must exist. Load asks for a repair when a
        /// flagged place has no copy.
        /// </summary>
        public TrialAnchorKind ExpectedAnchors { get; set; }
    }
    
    /// <summary>
    /// Callers check IsLegacyCandidate first, then IsTampered, then HasState. Empty leaves every
    /// flag false and State null, which means no trial record exists anywhere.
    /// </summary>
    internal sealed class TrialStateLoadResult
    {
        public bool HasState { get; set; }
        public bool IsTampered { get; set; }
        /// <summary>
        /// This is set together with HasState when one copy is missing or a revision behind. The
        /// caller then rewrites both places.
        /// </summary>
        public bool NeedsRepair { get; set; }
        public bool IsLegacyCandidate { get; set; }
        /// <summary>
        /// Holds the raw file bytes and is filled only together with IsLegacyCandidate.
        /// </summary>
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
    /// <summary>
    /// Keeps the trial state in two places: the trial file and HKCU\Software\SinKey. Each copy is
    /// "SKT2", the payload length (big-endian), the JSON of the state and an HMAC-SHA256 over all of
    /// that. The HMAC key does not depend on the device, so a copy taken from another device still
    /// verifies and TrialManager can report it as that device's state. The key is part of the
    /// program, so this shows edits made by hand; it is no secret.
    /// </summary>
    internal sealed class SecureTrialStore
    {
        private const string RegistryKeyPath = @"Software\SinKey";
        private const string RegistryValueName = "TrialState";
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("SKT2");
        private static readonly byte[] IntegrityKey = SHA256.HashData(Encoding.UTF8.GetBytes("SinKeyTrialStore|v2"));
        /// <summary>
        /// Protect and Unprotect both keep the HMAC-SHA256 tag in the last 32 bytes of the data.
        /// </summary>
        private const int MacLength = 32;

        private readonly string _trialFilePath;

        /// <summary>
        /// The device id never goes into the stored bytes. TrialManager.EnsureStore uses it only to
        /// decide whether a new store is needed.
        /// </summary>
        public SecureTrialStore(string trialFilePath, string deviceId)
        {
            _trialFilePath = trialFilePath;
            DeviceId = deviceId;
        }

        public string DeviceId { get; }

        public TrialStateLoadResult Load()
        {
            // File and registry errors are not caught here and reach the caller, which turns them
            // into a tampered status.
            byte[]? fileBytes = File.Exists(_trialFilePath) ? File.ReadAllBytes(_trialFilePath) : null;
            byte[]? registryBytes;
            using (RegistryKey? key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                registryBytes = key?.GetValue(RegistryValueName) as byte[];
            }

            if (fileBytes == null && registryBytes == null)
            {
                return TrialStateLoadResult.Empty();
            }

            // The older trial file was Base64 text; only the file ever held it.
            if (fileBytes != null && registryBytes == null && !fileBytes.AsSpan().StartsWith(Magic))
            {
                return new TrialStateLoadResult { IsLegacyCandidate = true, LegacyBytes = fileBytes };
            }

            SecureTrialState? fromFile = null;
            SecureTrialState? fromRegistry = null;
            // A copy that is present but fails verification rejects the whole load, even if the
            // other place holds a good copy.
            if (fileBytes != null && (fromFile = Unprotect(fileBytes)) == null)
            {
                return TrialStateLoadResult.Tampered("The trial file has been changed. Please activate SinKey or contact support.");
            }

            // A registry value without the prefix also lands here, because only a lone file
            // without the prefix is treated as the older format.
            if (registryBytes != null && (fromRegistry = Unprotect(registryBytes)) == null)
            {
                return TrialStateLoadResult.Tampered("The trial registry entry has been changed. Please activate SinKey or contact support.");
            }

            SecureTrialState state;
            bool needsRepair;
            if (fromFile != null && fromRegistry != null)
            {
                // Only the identity fields must agree. MaxObservedUtcTicks, Revision and
                // ExpectedAnchors may differ between the two copies.
                if (fromFile.TrialId != fromRegistry.TrialId || fromFile.DeviceId != fromRegistry.DeviceId ||
                    fromFile.StartUtcTicks != fromRegistry.StartUtcTicks || fromFile.EndUtcTicks != fromRegistry.EndUtcTicks)
                {
                    return TrialStateLoadResult.Tampered("The trial file and the registry hold different trials. Please activate SinKey or contact support.");
                }

                // A write cut short between the two places leaves one a revision behind.
                state = fromFile.Revision >= fromRegistry.Revision ? fromFile : fromRegistry;
                // Save writes the file first, so an interrupted save usually leaves the file
                // ahead. With the file at revision 5 and the registry at 4, the file is chosen and
                // NeedsRepair is set.
                needsRepair = fromFile.Revision != fromRegistry.Revision;
            }
            else
            {
                // Exactly one copy exists here. A repair is requested only if that copy lists the
                // missing place. For example, a file alone with LocalFile|Registry yields missing
                // = Registry and NeedsRepair = true.
                state = (fromFile ?? fromRegistry)!;
                TrialAnchorKind missing = fromFile == null ? TrialAnchorKind.LocalFile : TrialAnchorKind.Registry;
                needsRepair = (state.ExpectedAnchors & missing) != 0;
            }

            return new TrialStateLoadResult { HasState = true, NeedsRepair = needsRepair, State = state };
        }

        public void SaveNew(SecureTrialState state)
        {
            // This replaces the whole flag set with just the two places and drops any other flags.
            state.ExpectedAnchors = TrialAnchorKind.LocalFile | TrialAnchorKind.Registry;
            Save(state);
        }

        public void SaveExisting(SecureTrialState state)
        {
            // Unlike SaveNew, this keeps any other flags already set and only adds the two places.
            state.ExpectedAnchors |= TrialAnchorKind.LocalFile | TrialAnchorKind.Registry;
            Save(state);
        }

        private void Save(SecureTrialState state)
        {
            byte[] data = Protect(state);

            Directory.CreateDirectory(Path.GetDirectoryName(_trialFilePath)!);
            string tmpPath = _trialFilePath + ".tmp";
            // Writing to a temporary file and then moving it over the target means the target is
            // replaced in one step and never holds half-written bytes.
            File.WriteAllBytes(tmpPath, data);
            File.Move(tmpPath, _trialFilePath, overwrite: true);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                // The registry copy holds the same bytes as the file, so both copies verify with
                // the same key.
                key.SetValue(RegistryValueName, data, RegistryValueKind.Binary);
            }
        }

        private static byte[] Protect(SecureTrialState state)
        {
            byte[] payload = JsonSerializer.SerializeToUtf8Bytes(state);
            // For a 200-byte JSON payload the buffer is 4 + 4 + 200 + 32 = 240 bytes, the length
            // field holds 200, and the HMAC covers the first 208 bytes.
            var data = new byte[Magic.Length + 4 + payload.Length + MacLength];
            Magic.CopyTo(data, 0);
            BinaryPrimitives.WriteInt32BigEndian(data.AsSpan(Magic.Length), payload.Length);
            payload.CopyTo(data, Magic.Length + 4);
            using (var hmac = new HMACSHA256(IntegrityKey))
            {
                hmac.ComputeHash(data, 0, data.Length - MacLength).CopyTo(data, data.Length - MacLength);
            }
            return data;
        }

        private static SecureTrialState? Unprotect(byte[] data)
        {
            int headerLength = Magic.Length + 4;
            // Input of at least 40 bytes (header plus tag) is accepted only when the length field
            // equals the bytes between header and tag. A 240-byte input must declare 200, so extra
            // or missing bytes fail.
            if (data.Length < headerLength + MacLength || !data.AsSpan().StartsWith(Magic) ||
                BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(Magic.Length)) != data.Length - headerLength - MacLength)
            {
                return null;
            }

            byte[] mac;
            using (var hmac = new HMACSHA256(IntegrityKey))
            {
                mac = hmac.ComputeHash(data, 0, data.Length - MacLength);
            }
            // The comparison takes the same time no matter where the two tags first differ.
            if (!CryptographicOperations.FixedTimeEquals(mac, data.AsSpan(data.Length - MacLength)))
            {
                return null;
            }

            try
            {
                // Only JsonException is caught. A payload of the JSON literal null also yields
                // null and so counts as tampered.
                return JsonSerializer.Deserialize<SecureTrialState>(data.AsSpan(headerLength, data.Length - headerLength - MacLength));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Every read falls back instead of throwing, so this always produces an id.
    /// </summary>
    internal static class TrialDeviceIdentity
    {
        /// <summary>
        /// SHA-256 over the machine id (Windows' MachineGuid, where there is one), the user's id
        /// (SID, or the user name where the runtime has none) and the machine name.
        /// </summary>
        public static string GetStableDeviceId()
        {
            string material = "SinKeyDevice|" + ReadMachineGuid() + "|" + ReadUserId() + "|" + Environment.MachineName;
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(material));
            // The output is always 64 uppercase hex characters, because BitConverter writes
            // dash-separated uppercase pairs and the dashes are removed.
            return BitConverter.ToString(hash).Replace("-", "");
        }

        private static string ReadMachineGuid()
        {
            try
            {
                // The 64-bit registry view makes a 32-bit process read the same key as a 64-bit
                // process.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey? key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    return key?.GetValue("MachineGuid") as string ?? string.Empty;
                }
            }
            catch
            {
                // On failure the id then rests only on the user id and the machine name.
                return string.Empty;
            }
        }

        private static string ReadUserId()
        {
            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    // This falls back to the user name when the identity has no SID.
                    return identity.User?.Value ?? Environment.UserName;
                }
            }
            catch
            {
                return Environment.UserName;
            }
        }
    }
}
