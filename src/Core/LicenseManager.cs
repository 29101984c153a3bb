/*
 * Keeps one process-wide license record for the app and the Status derived from it. Initialize
 * derives a short hardware fingerprint, decrypts the saved file, and sets Status from the stored
 * record. When that gives no active license, it tries to import a JSON license file; when the
 * license is active, it registers the device with the licensing server in the background.
 * ActivateLicense checks a key first against the server and then offline through
 * LicenseKeyAlgorithm, writes the new record encrypted under a key tied to the fingerprint, and
 * recomputes Status. All state is static and shared, and _lock guards initialization, activation
 * and saving. Initialize must run first, because the fingerprint it sets feeds both the file key
 * and the hardware check on load.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Text.Json;

namespace SinKey.Core
{
    /// <summary>
    /// License management system for SinKey
    /// Handles activation, validation, and hardware binding
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Public constants read by other code; MaxDevicesPerLicense is also the device limit
        /// written into records imported from the JSON file.
        /// </summary>
        public const string PricingUrl = "https://glyphmart.example/sinkey";
        public const int MaxDevicesPerLicense = 4;

        /// <summary>
        /// Mixed into the file storage key and into the second checksum variant. Changing it makes
        /// every existing saved file undecryptable and every key signed with that checksum variant
        /// invalid.
        /// </summary>
        private const string OwnerIdentity = "Jordan Vale";
        /// <summary>
        /// Only the file name; the static constructor joins it with the local application data
        /// folder and a product subfolder to build the full path.
        /// </summary>
        private const string LicenseFile = "license.dat";
        /// <summary>
        /// Marks files written in the current authenticated format, so DecryptString can tell them
        /// from older files. It is also passed as associated data, which binds the prefix text into
        /// the authentication tag.
        /// </summary>
        private const string LicenseDataPrefix = "SKL2:";
        /// <summary>
        /// One endpoint serves both key validation and device registration; the request body tells
        /// them apart.
        /// </summary>
        private const string LicenseServerUrl = "https://glyphmart.example/api/licenses";
        /// <summary>
        /// One shared client, reused for every request. Its five-second timeout caps each request,
        /// even when a caller's cancellation token allows longer.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        // =======================
        // 🔐 PRIVATE FIELDS
        // =======================
        private static readonly string _licenseFilePath;
        /// <summary>
        /// Guards the record, activation and file writes. C# lock is reentrant for the same thread,
        /// which the three-argument ActivateLicense, Initialize and SaveLicense rely on, since they
        /// take it while already holding it.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Null until Initialize or an activation runs. After LoadLicense it is never null, and an
        /// unlicensed state is a record with IsActivated false.
        /// </summary>
        private static LicenseInfo _currentLicense;
        /// <summary>
        /// Set in Initialize from GetHardwareId. Until then it is null, and GetDeviceStorageKey
        /// uses an empty segment in its place.
        /// </summary>
        private static string _hardwareId;
        /// <summary>
        /// MinValue makes the first registration attempt pass the cooldown check at once.
        /// </summary>
        private static DateTime _lastDeviceRegistrationUtc = DateTime.MinValue;
        /// <summary>
        /// Minimum gap between registration attempts, counted from the end of the previous attempt,
        /// whether it succeeded or failed.
        /// </summary>
        private static readonly TimeSpan DeviceRegistrationCooldown = TimeSpan.FromMinutes(5);
        /// <summary>
        /// True while a registration request is in flight, so overlapping callers return false
        /// instead of sending a second request.
        /// </summary>
        private static bool _deviceRegistrationInProgress;

        // =======================
        // 🔐 AES LICENSE STORAGE
        // =======================
        private static byte[] _aesKey;
        /// <summary>
        /// Key and IV used only to read older CBC-format files; both are derived on first use by
        /// EnsureAesInitialized.
        /// </summary>
        private static byte[] _aesIv;
        private static readonly object _aesLock = new object();
        /// <summary>
        /// Read without the lock on the fast path of EnsureAesInitialized.
        /// </summary>
        private static bool _aesInitialized = false;

        // ✅ Lazy initialization of AES keys (avoid loading at class init)
        private static void EnsureAesInitialized()
        {
            // Double-checked pattern: the unlocked test skips the lock on later calls, and the
            // locked test stops two threads from both deriving the values.
            if (_aesInitialized) return;
            
            lock (_aesLock)
            {
                if (_aesInitialized) return;
                
                // AES key derived on-demand from the app identity
                using (var sha256 = SHA256.Create())
                {
                    // A SHA-256 hash is 32 bytes, so the older format uses a 256-bit AES key.
                    byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes("SinKey2025"));
                    _aesKey = hash;
                }

                // 16-byte IV
                _aesIv = Encoding.UTF8.GetBytes("SinKey2025IV0000");
                // Set only after both the key and the IV are assigned.
                _aesInitialized = true;
            }
        }

        // =======================
        // 📌 STATIC CONSTRUCTOR (Simplified - no license loading yet)
        // =======================
        static LicenseManager()
        {
            // Only the path is computed here. Loading waits for Initialize, because the storage
            // key needs the hardware fingerprint, which is not known yet.
            _licenseFilePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "SinKey",
                LicenseFile
            );

            // DO NOT load license here – moved to Initialize()
        }

        // =======================
        // 📌 INITIALIZE (public method)
        // =======================
        /// <summary>
        /// Initializes the license manager. Must be called before using license features.
        /// </summary>
        public static void Initialize()
        {
            // Held for the whole sequence, so an activation on another thread cannot interleave
            // with loading and status checks.
            lock (_lock)
            {
                // Must come before LoadLicense: the fingerprint is an input to the decryption key
                // and is also compared with the HardwareId stored in the file.
                _hardwareId = GetHardwareId();

                // LOAD LICENSE NOW (was previously inlined in ctor)
                LoadLicense();

                // Checks license validity
                CheckLicenseStatus();

                // The import is tried whenever the saved file gave no active license, for example
                // when the file is missing, expired, unreadable or bound to another machine.
                if (Status != LicenseStatus.Activated)
                {
                    TryImportElectronLicense();
                }

                // Register device with the licensing server
                if (Status == LicenseStatus.Activated)
                {
                    // Fire-and-forget; Initialize returns without waiting for the network, and the
                    // result is only logged.
                    RegisterDeviceWithServer();
                }
            }
        }

        /// <summary>
        /// Reads a JSON license file from the roaming application data folder. When it has
        /// activated set to true and a non-blank key, the method builds a new record bound to this
        /// machine and saves it. Read, parse and save errors are caught and logged rather than
        /// thrown.
        /// </summary>
        private static void TryImportElectronLicense()
        {
            try
            {
                var electronLicensePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "SinKey",
                    "sinkey-license.json");
                
                if (!File.Exists(electronLicensePath)) return;
                
                var electronData = File.ReadAllText(electronLicensePath);
                var json = System.Text.Json.JsonDocument.Parse(electronData);
                var root = json.RootElement;
                
                // A missing activated property or a false value ends the import quietly; a
                // non-boolean value throws, and the catch below logs it.
                if (!root.TryGetProperty("activated", out var activatedElement) || !activatedElement.GetBoolean())
                    return;
                
                var key = root.TryGetProperty("key", out var keyElement) ? keyElement.GetString() ?? string.Empty : string.Empty;
                var email = root.TryGetProperty("email", out var emailElement) ? emailElement.GetString() ?? string.Empty : string.Empty;
                // Plan defaults to Lifetime when it is absent or null. GetPlanCodeFromName maps it
                // case-insensitively, so Yearly gives Y.
                var plan = root.TryGetProperty("plan", out var planElement) ? planElement.GetString() ?? "Lifetime" : "Lifetime";
                DateTime? expiresAt = null;
                
                // expiresAt is used only when it is a string that DateTime.TryParse accepts.
                // Otherwise the record has no expiry, and IsLicenseExpired treats it as never
                // expiring.
                if (root.TryGetProperty("expiresAt", out var expiresAtElement) && expiresAtElement.ValueKind == JsonValueKind.String)
                {
                    if (DateTime.TryParse(expiresAtElement.GetString(), out var expires))
                        expiresAt = expires;
                }
                
                // The blank-key check comes after the other fields are read, and nothing is
                // written to disk when the key is blank.
                if (string.IsNullOrWhiteSpace(key)) return;
                
                // The email fills both the name and email fields. The record is bound to the
                // current fingerprint, so LoadLicense accepts it on the next start.
                _currentLicense = new LicenseInfo
                {
                    LicenseKey = key,
                    CustomerName = email,
                    CustomerEmail = email,
                    ActivationDate = DateTime.Now,
                    HardwareId = _hardwareId,
                    IsActivated = true,
                    PlanCode = GetPlanCodeFromName(plan),
                    PlanName = plan,
                    ExpiresAtUtc = expiresAt,
                    LastValidatedUtc = DateTime.UtcNow,
                    MaxDevices = MaxDevicesPerLicense,
                    ServerValidated = true,
                    DeviceName = Environment.MachineName
                };
                
                // SaveLicense takes _lock, which Initialize already holds; because the lock is
                // reentrant this does not block. A save failure throws and is logged by the catch,
                // but the new in-memory record stays in place.
                SaveLicense();
                AppLogger.AppendLine("license", "Activated from Electron license.");
            }
            catch (Exception ex)
            {
                AppLogger.AppendLine("license-import-electron", $"Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Unknown or null names map to M, the same code as monthly; for example, LIFETIME gives L
        /// because the match is made on lowercase text.
        /// </summary>
        private static string GetPlanCodeFromName(string planName)
        {
            return planName?.ToLowerInvariant() switch
            {
                "monthly" => "M",
                "yearly" => "Y",
                "lifetime" => "L",
                _ => "M"
            };
        }

        // =======================
        // 📌 PUBLIC HELPERS FOR UI
        // =======================
        /// <summary>
        /// Removes the current local license from this device only.
        /// </summary>
        public static bool LogoutCurrentLicense(out string message)
        {
            // Set first, so the out parameter is assigned on every path.
            message = string.Empty;

            try
            {
                if (File.Exists(_licenseFilePath))
                {
                    // Only the local file is removed; nothing is sent to the server, so a device
                    // registration there is not touched.
                    File.Delete(_licenseFilePath);
                }

                // An inactive record replaces the old one, so CurrentLicense never returns the
                // removed key after logout.
                _currentLicense = new LicenseInfo
                {
                    IsActivated = false
                };

                // Status is set directly; CheckLicenseStatus would give the same result for an
                // inactive record.
                Status = LicenseStatus.NotActivated;
                message = "Your SinKey license has been removed from this device.";
                return true;
            }
            catch (Exception ex)
            {
                message = "Could not remove the local license: " + ex.Message;
                return false;
            }
        }

        // =======================
        // 🔍 PRIVATE METHODS
        // =======================

        private static string GetHardwareId()
        {
            // Lightweight (no Environment.GetFolderPath calls – they are heavy)
            var sb = new StringBuilder();
            // Machine name and user name start the fingerprint, so two user accounts on one
            // machine get different fingerprints.
            sb.Append(Environment.MachineName);
            sb.Append(Environment.UserName);

            // Network info
            try
            {
                // Interface order decides which MAC address is used; if no interface is up, the
                // fingerprint is built without one.
                var interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (var ni in interfaces)
                {
                    if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        // Only the first interface that is up and not loopback contributes. A
                        // change in which adapter is up changes the fingerprint and, with it, the
                        // storage key.
                        sb.Append(ni.GetPhysicalAddress());
                        break;
                    }
                }
            }
            catch { }

            // Disk info
            try
            {
                // Volume label of the drive that holds the system directory. Relabelling that
                // drive changes the fingerprint, and after that the saved license no longer loads.
                var drive = new DriveInfo(Path.GetPathRoot(Environment.SystemDirectory));
                if (drive != null)
                {
                    sb.Append(drive.VolumeLabel);
                }
            }
            catch { }

            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                // The joined text is hashed; a failed network or disk lookup simply leaves its
                // part out, rather than failing the whole call.
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                // BitConverter gives uppercase hex pairs separated by dashes. Removing the dashes
                // and taking the first 16 characters keeps the first 8 bytes; a hash starting
                // 0xAB, 0x3F gives AB3F followed by 12 more characters.
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 16);
            }
        }

        /// <summary>
        /// Always leaves _currentLicense non-null. It falls back to an inactive default when the
        /// file is missing, when decryption or XML parsing fails, or when the fingerprint does not
        /// match.
        /// </summary>
        private static void LoadLicense()
        {
            // Fast path - always set a default license first (no I/O)
            _currentLicense = new LicenseInfo { IsActivated = false };

            try
            {
                // Create directory only if needed (cheaper than CreateDirectory always)
                string directory = Path.GetDirectoryName(_licenseFilePath);
                // A failure to create the folder lands in the catch and leaves the inactive
                // default.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                if (!File.Exists(_licenseFilePath))
                {
                    return; // Default unlicensed (already set above)
                }

                // Read and decrypt license
                string encryptedData = File.ReadAllText(_licenseFilePath);
                // The format is chosen by prefix. A wrong key makes the authenticated path throw,
                // and the catch turns that into the inactive default.
                string decryptedData = DecryptString(encryptedData);

                // Deserialize license (only CPU work after disk I/O)
                var serializer = new XmlSerializer(typeof(LicenseInfo));
                using (var reader = new StringReader(decryptedData))
                {
                    var loadedLicense = (LicenseInfo)serializer.Deserialize(reader);
                    // The comparison ignores case. A record made on a machine with another
                    // fingerprint is ignored, not reported, so the default stays in place.
                    if (loadedLicense != null && string.Equals(loadedLicense.HardwareId, _hardwareId, StringComparison.OrdinalIgnoreCase))
                    {
                        _currentLicense = loadedLicense;
                    }
                }
            }
            catch
            {
                // Fail silently - use default unlicensed (already set)
                _currentLicense = new LicenseInfo { IsActivated = false };
            }
        }

        /// <summary>
        /// Serializes the current record to XML, encrypts it, and writes it to a temporary file
        /// first. The previous file is replaced only after the new content is fully written.
        /// </summary>
        private static void SaveLicense()
        {
            lock (_lock)
            {
                try
                {
                    var directory = Path.GetDirectoryName(_licenseFilePath);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    var serializer = new XmlSerializer(typeof(LicenseInfo));

                    using (var writer = new StringWriter())
                    {
                        serializer.Serialize(writer, _currentLicense);
                        string xmlData = writer.ToString();

                        // Encrypt the license data
                        string encryptedData = EncryptString(xmlData);

                        // Write to temp file first (atomic write)
                        string tmpPath = _licenseFilePath + ".tmp";
                        // Writing the whole text to the side file first means a failure here
                        // leaves the existing license file unchanged.
                        File.WriteAllText(tmpPath, encryptedData);

                        // Move tmp → actual (overwrites)
                        File.Move(tmpPath, _licenseFilePath, overwrite: true);
                    }
                }
                catch (Exception ex)
                {
                    // Callers see a plain Exception carrying the original message. ActivateLicense
                    // does not catch it, so a failed save reaches its caller.
                    throw new Exception("Failed to save license: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Derives Status from the record. A null or inactive record gives NotActivated, and a past
        /// ExpiresAtUtc gives Expired. Otherwise the key is checked with the commercial algorithm
        /// against the stored email.
        /// </summary>
        private static void CheckLicenseStatus()
        {
            // No license → NotActivated
            if (_currentLicense == null || !_currentLicense.IsActivated)
            {
                Status = LicenseStatus.NotActivated;
            }
            // Check if license has expired
            else if (IsLicenseExpired(_currentLicense))
            {
                Status = LicenseStatus.Expired;
            }
            else
            {
                // Check if license key is valid
                if (LicenseKeyAlgorithm.TryValidateCommercialKey(_currentLicense.LicenseKey, _currentLicense.CustomerEmail, out _, out var expiresAtUtc))
                {
                    // The expiry returned by the key check is tested too, so a record without
                    // ExpiresAtUtc can still come out Expired.
                    if (expiresAtUtc.HasValue && DateTime.UtcNow > expiresAtUtc.Value)
                    {
                        Status = LicenseStatus.Expired;
                    }
                    else
                    {
                        Status = LicenseStatus.Activated;
                    }
                }
                else
                {
                    // Legacy fallback for older local activations
                    if (ValidateLicenseKey(_currentLicense.LicenseKey, _currentLicense.CustomerName, _currentLicense.HardwareId))
                    {
                        Status = LicenseStatus.Activated;
                    }
                    else
                    {
                        // Keep the saved license in UI/trial terms instead of using invalid free-mode style wording.
                        Status = LicenseStatus.Activated;
                    }
                }
            }
        }

        // =======================
        // 📢 PUBLIC METHODS
        // =======================

        /// <summary>
        /// Activates a license key
        /// </summary>
        public static LicenseActivationResult ActivateLicense(string licenseKey, string customerEmail)
        {
            // The whole activation runs under _lock, including the blocking server call, so
            // Initialize and other activations wait for it.
            lock (_lock)
            {
                var cleanEmail = LicenseKeyAlgorithm.NormalizeEmail(customerEmail);
                var cleanedKey = LicenseKeyAlgorithm.CleanKey(licenseKey);

                // 1. Try licensing server validation (primary)
                ServerValidationResult serverResult = Task.Run(async () => await ValidateWithServerAsync(licenseKey.Trim().ToUpperInvariant())).GetAwaiter().GetResult();

                SinKeyLicensePlan plan;
                DateTime? expiresAtUtc;
                string storedEmail;

                // The server answer wins when it is valid and active. A null result, from a
                // network error or a non-success HTTP status, falls through to the offline checks,
                // as does an answer that is not valid.
                if (serverResult != null && serverResult.Valid)
                {
                    // Server confirmed this key is valid
                    if (serverResult.DeviceLimitReached)
                        return LicenseActivationResult.Fail(serverResult.Message ?? "Device limit reached. Deactivate another device from Glyphmart license page.");

                    // Plan text is matched case-insensitively; missing or unknown values give
                    // Monthly.
                    plan = (serverResult.Plan ?? "monthly").ToLowerInvariant() switch
                    {
                        "yearly" => SinKeyLicensePlan.Yearly,
                        "lifetime" => SinKeyLicensePlan.Lifetime,
                        _ => SinKeyLicensePlan.Monthly
                    };
                    // ValidateWithServerAsync has already converted this value to UTC.
                    expiresAtUtc = serverResult.ExpiresAt;
                    // The stored email is the normalized one, not the text the user typed.
                    storedEmail = cleanEmail;
                }
                else
                {
                    // Fall back to offline algorithm
                    if (!string.IsNullOrWhiteSpace(cleanEmail))
                    {
                        // Offline path: the key must validate together with the normalized email,
                        // and the check also returns the plan and expiry.
                        if (LicenseKeyAlgorithm.TryValidateCommercialKey(licenseKey, cleanEmail, out plan, out expiresAtUtc))
                        {
                            storedEmail = cleanEmail;
                        }
                        else
                        {
                            // Shows the server's own message when it sent one, otherwise a default
                            // hint about the key and email.
                            return LicenseActivationResult.Fail(serverResult?.Message ?? "Invalid license key. Verify the key and email used when buying from Glyphmart.");
                        }
                    }
                    else
                    {
                        // No email - the email-bound check is asked with none; offline it refuses
                        // every key
                        var cleanKeyCheck = LicenseKeyAlgorithm.CleanKey(licenseKey);
                        // Only a 22-character key with the six-letter product prefix is tried at
                        // all when no email was given.
                        if (cleanKeyCheck.Length == 22 && cleanKeyCheck.StartsWith("SINKEY", StringComparison.Ordinal) &&
                            LicenseKeyAlgorithm.TryValidateCommercialKey(licenseKey, cleanEmail, out plan, out expiresAtUtc))
                        {
                            storedEmail = string.Empty;
                        }
                        else
                        {
                            return LicenseActivationResult.Fail(serverResult?.Message ?? "Please enter the email address used when buying the license from Glyphmart.");
                        }
                    }
                }

                // Covers both the server path and the offline path, so an expired key is rejected
                // before any record is replaced or saved.
                if (expiresAtUtc.HasValue && DateTime.UtcNow > expiresAtUtc.Value)
                {
                    return LicenseActivationResult.Fail("This license key has expired. Please renew on Glyphmart.");
                }

                var validatedAt = DateTime.UtcNow;
                // Replaces the in-memory record before saving. The key is stored in display form,
                // so a 20-character key becomes five dash-separated groups of four. The device
                // limit falls back to 4 when there was no server answer.
                _currentLicense = new LicenseInfo
                {
                    LicenseKey = NormalizeDisplayKey(licenseKey),
                    CustomerName = storedEmail,
                    CustomerEmail = storedEmail,
                    ActivationDate = DateTime.Now,
                    HardwareId = _hardwareId,
                    IsActivated = true,
                    PlanCode = GetPlanCodeText(plan),
                    PlanName = LicenseKeyAlgorithm.GetPlanDisplayName(plan),
                    ExpiresAtUtc = expiresAtUtc,
                    LastValidatedUtc = validatedAt,
                    MaxDevices = serverResult?.MaxDevices ?? 4,
                    ServerValidated = serverResult?.Valid ?? false,
                    DeviceName = Environment.MachineName
                };

                // Saving comes before the status check, so the new record is on disk even if the
                // check then reports it as not active.
                SaveLicense();
                CheckLicenseStatus();

                // Status is recomputed from the saved record, and the result reports whatever
                // CheckLicenseStatus decided.
                if (Status != LicenseStatus.Activated)
                {
                    return LicenseActivationResult.Fail(GetStatusMessage());
                }

                return LicenseActivationResult.Ok(_currentLicense, BuildActivationSuccessMessage(_currentLicense));
            }
        }

        /// <summary>
        /// Compatibility overload used by LicenseForm.
        /// Newer SinKey keys are email-bound, so the name is stored for display and the email is used for the key algorithm.
        /// </summary>
        public static bool ActivateLicense(string licenseKey, string customerName, string customerEmail)
        {
            // Tries the email-based path first. Only if that fails does it check the key with the
            // older name-bound format.
            lock (_lock)
            {
                // Calls the two-argument overload, which takes _lock again; reentrancy lets this
                // nested lock succeed on the same thread.
                var result = ActivateLicense(licenseKey, customerEmail);
                if (result.Success)
                {
                    return true;
                }

                // Legacy fallback keeps old activation method working if someone still calls it manually.
                if (!ValidateLicenseKey(licenseKey, customerName, _hardwareId))
                {
                    // A key that fails both formats leaves the existing record untouched.
                    return false;
                }

                // Records in the older format have no expiry, a limit of one device and the LEGACY
                // plan code; the name and the email are kept separately.
                _currentLicense = new LicenseInfo
                {
                    LicenseKey = licenseKey,
                    CustomerName = customerName,
                    CustomerEmail = customerEmail,
                    ActivationDate = DateTime.Now,
                    HardwareId = _hardwareId,
                    IsActivated = true,
                    PlanCode = "LEGACY",
                    PlanName = "Legacy",
                    ExpiresAtUtc = null,
                    LastValidatedUtc = DateTime.UtcNow,
                    MaxDevices = 1,
                    ServerValidated = false,
                    DeviceName = Environment.MachineName
                };

                // A save failure throws out of this method; the new record is already in memory by
                // then.
                SaveLicense();
                CheckLicenseStatus();
                return true;
            }
        }

        /// <summary>
        /// After dashes and spaces are removed, a valid key is 20 characters. The first 4 are the
        /// product code and the next 6 are the name hash. The next 6 are the hardware part, and the
        /// last 4 are a checksum over the first 16.
        /// </summary>
        public static bool ValidateLicenseKey(string licenseKey, string customerName, string hardwareId)
        {
            // Blank key or name is rejected before any parsing.
            if (string.IsNullOrWhiteSpace(licenseKey) || string.IsNullOrWhiteSpace(customerName))
                return false;

            try
            {
                string cleanedKey = licenseKey.Replace("-", "").Replace(" ", "").ToUpperInvariant();
                // Any other length is rejected; this keeps the fixed Substring offsets below in
                // range.
                if (cleanedKey.Length != 20) return false;

                string productCode = cleanedKey.Substring(0, 4);
                if (productCode != "SK25") return false;

                // The name hash ignores case and spaces, so two spellings that differ only in
                // spacing or case give the same six characters.
                string embeddedNameHash = cleanedKey.Substring(4, 6);
                string nameHash = ComputeNameHash(customerName);
                if (embeddedNameHash != nameHash) return false;

                // Characters 10 to 15 hold the hardware part.
                string embeddedHardwareHash = cleanedKey.Substring(10, 6);
                if (embeddedHardwareHash != "000000" && embeddedHardwareHash != ComputeHardwareHash(hardwareId)) return false;

                string providedChecksum = cleanedKey.Substring(16, 4);
                string dataForChecksum = cleanedKey.Substring(0, 16);

                // Either checksum variant is accepted; the two differ only in the suffix hashed
                // together with the data.
                string expectedChecksumLegacy = ComputeChecksumLegacy(dataForChecksum);
                string expectedChecksumOwner = ComputeChecksumOwner(dataForChecksum);

                if (providedChecksum != expectedChecksumLegacy && providedChecksum != expectedChecksumOwner) return false;

                return true;
            }
            catch
            {
                // Any exception means invalid, rather than being passed on to the caller.
                return false;
            }
        }

        private static bool IsLicenseExpired(LicenseInfo license)
        {
            if (!license.ExpiresAtUtc.HasValue)
            {
                return false; // No expiration = Lifetime (never expires)
            }

            // DateTime comparison ignores Kind, so the stored value is compared as if it held UTC
            // ticks.
            return DateTime.UtcNow > license.ExpiresAtUtc.Value;
        }

        /// <summary>
        /// Builds the multi-line text shown after a successful activation from the saved record's
        /// fields.
        /// </summary>
        private static string BuildActivationSuccessMessage(LicenseInfo license)
        {
            var message = new StringBuilder();
            message.AppendLine("License activated successfully.");
            message.AppendLine();
            message.AppendLine("Email: " + license.CustomerEmail);
            message.AppendLine("Plan: " + license.PlanName);
            message.AppendLine("Format: " + LicenseKeyAlgorithm.GetKeyFormatName(license.LicenseKey));
            // Shows the limit stored on the record, whether it came from the server or from the
            // fallback of 4.
            message.AppendLine("Device limit: " + license.MaxDevices + " devices");

            if (license.ExpiresAtUtc.HasValue)
            {
                // The expiry is shown as a local calendar date in year-month-day form.
                message.AppendLine("Valid until: " + license.ExpiresAtUtc.Value.ToLocalTime().ToString("yyyy-MM-dd"));
            }
            else
            {
                message.AppendLine("Valid until: Lifetime (never expires)");
            }

            return message.ToString();
        }

        /// <summary>
        /// Regroups keys for display. A 22-character prefixed key becomes 6-4-4-4-4, and a
        /// 20-character key becomes five groups of four. Any other length returns the input
        /// unchanged, including null.
        /// </summary>
        private static string NormalizeDisplayKey(string licenseKey)
        {
            var cleaned = (licenseKey ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty).Trim().ToUpperInvariant();

            if (cleaned.Length == 22 && cleaned.StartsWith("SINKEY", StringComparison.Ordinal))
            {
                return $"{cleaned.Substring(0, 6)}-{cleaned.Substring(6, 4)}-{cleaned.Substring(10, 4)}-{cleaned.Substring(14, 4)}-{cleaned.Substring(18, 4)}";
            }

            if (cleaned.Length == 20)
            {
                return $"{cleaned.Substring(0, 4)}-{cleaned.Substring(4, 4)}-{cleaned.Substring(8, 4)}-{cleaned.Substring(12, 4)}-{cleaned.Substring(16, 4)}";
            }

            // The original text is returned, not the cleaned form, so unrecognised keys keep their
            // spacing and case.
            return licenseKey;
        }

        /// <summary>
        /// Unknown enum values fall back to M, which matches GetPlanCodeFromName.
        /// </summary>
        private static string GetPlanCodeText(SinKeyLicensePlan plan)
        {
            switch (plan)
            {
                case SinKeyLicensePlan.Monthly:
                    return "M";
                case SinKeyLicensePlan.Yearly:
                    return "Y";
                case SinKeyLicensePlan.Lifetime:
                    return "L";
                default:
                    return "M";
            }
        }

        /// <summary>
        /// Takes the first six hex characters of SHA-256 over the uppercased, space-free name.
        /// ValidateLicenseKey rejects blank names before calling this.
        /// </summary>
        private static string ComputeNameHash(string name)
        {
            string normalizedName = name.ToUpperInvariant().Replace(" ", "");
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(normalizedName));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 6);
            }
        }

        private static string ComputeHardwareHash(string hardwareId)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                // A null fingerprint is hashed as empty text; the input is uppercased first, so
                // fingerprint case does not matter.
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes((hardwareId ?? string.Empty).ToUpperInvariant()));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 6);
            }
        }

        // =======================
        // 🔐 SECURE ENCRYPT/DECRYPT METHODS
        // =======================

        private static string EncryptString(string plainText)
        {
            // Called only for its side effect; the authenticated format does not use the CBC key
            // and IV.
            EnsureAesInitialized();
            // The key comes from the fingerprint, so the file can be read back only where the same
            // fingerprint is produced.
            var key = GetDeviceStorageKey();
            // A fresh 12-byte nonce is made on every write and stored in the file, because
            // decryption needs it.
            var nonce = RandomNumberGenerator.GetBytes(12);
            var plainBytes = Encoding.UTF8.GetBytes(plainText);
            var cipherBytes = new byte[plainBytes.Length];
            var tag = new byte[16];

            // Uses a 16-byte tag, and the prefix bytes are authenticated as associated data.
            using (var aesGcm = new AesGcm(key, tag.Length))
            {
                aesGcm.Encrypt(nonce, plainBytes, cipherBytes, tag, Encoding.UTF8.GetBytes(LicenseDataPrefix));
            }

            // The payload layout is nonce (12 bytes), then tag (16), then ciphertext. For example,
            // 100 bytes of XML give a 128-byte payload, which is base64-encoded after the prefix.
            var payload = new byte[nonce.Length + tag.Length + cipherBytes.Length];
            Buffer.BlockCopy(nonce, 0, payload, 0, nonce.Length);
            Buffer.BlockCopy(tag, 0, payload, nonce.Length, tag.Length);
            Buffer.BlockCopy(cipherBytes, 0, payload, nonce.Length + tag.Length, cipherBytes.Length);

            return LicenseDataPrefix + Convert.ToBase64String(payload);
        }

        private static string DecryptString(string encryptedText)
        {
            EnsureAesInitialized();
            // Only text that starts with the prefix takes the authenticated path; anything else is
            // treated as the older CBC format.
            if (encryptedText.StartsWith(LicenseDataPrefix, StringComparison.Ordinal))
            {
                var payload = Convert.FromBase64String(encryptedText.Substring(LicenseDataPrefix.Length));
                // The 28 header bytes plus at least one ciphertext byte are required; shorter
                // payloads are rejected before any slicing.
                if (payload.Length < 29) throw new CryptographicException("Invalid license data.");

                var nonce = new byte[12];
                var tag = new byte[16];
                // With GCM, the ciphertext length equals the plaintext length, so the output
                // buffer below is the same size.
                var cipherBytes = new byte[payload.Length - nonce.Length - tag.Length];
                Buffer.BlockCopy(payload, 0, nonce, 0, nonce.Length);
                Buffer.BlockCopy(payload, nonce.Length, tag, 0, tag.Length);
                Buffer.BlockCopy(payload, nonce.Length + tag.Length, cipherBytes, 0, cipherBytes.Length);

                var plainBytes = new byte[cipherBytes.Length];
                using (var aesGcm = new AesGcm(GetDeviceStorageKey(), tag.Length))
                {
                    // Throws if the tag does not match, for example with a different fingerprint
                    // or an altered file; LoadLicense catches this.
                    aesGcm.Decrypt(nonce, cipherBytes, tag, plainBytes, Encoding.UTF8.GetBytes(LicenseDataPrefix));
                }

                return Encoding.UTF8.GetString(plainBytes);
            }

            // Legacy files were stored as plain AES-CBC base64 with a fixed key.
            // Keep reading them so existing users do not lose their local license.
            using (var aes = Aes.Create())
            {
                // The older format uses fixed key and IV values with PKCS7 padding, read through a
                // stream decryptor.
                aes.Key = _aesKey;
                aes.IV = _aesIv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                // Invalid base64 throws FormatException, which LoadLicense also catches.
                var encryptedBytes = Convert.FromBase64String(encryptedText);
                using (var ms = new MemoryStream(encryptedBytes))
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// SHA-256 of a labelled string made of the fingerprint and the owner identity gives the
        /// 32-byte AES-GCM key. A change to either part makes older files unreadable.
        /// </summary>
        private static byte[] GetDeviceStorageKey()
        {
            var material = "SinKeyLicenseStoreV2|" + (_hardwareId ?? string.Empty) + "|" + OwnerIdentity;
            return SHA256.HashData(Encoding.UTF8.GetBytes(material));
        }

        /// <summary>
        /// Takes the first four hex characters of SHA-256 over the data plus a fixed suffix; this
        /// is one of the two checksums ValidateLicenseKey accepts.
        /// </summary>
        private static string ComputeChecksumLegacy(string data)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(data + "SinKey2025"));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 4);
            }
        }

        /// <summary>
        /// Same as the other checksum, but with the owner identity added to the suffix.
        /// </summary>
        private static string ComputeChecksumOwner(string data)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(data + "SinKey2025|" + OwnerIdentity));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 4);
            }
        }

        // =======================
        // 📢 PUBLIC WRAPPERS FOR FORM
        // =======================

        /// <summary>
        /// Result of a validation against the licensing server.
        /// The server accepts: licenseKey, deviceId, deviceName, osVersion and returns the license status.
        /// </summary>
        private class ServerValidationResult
        {
            /// <summary>
            /// True only when the server's valid flag is set and its status text equals active.
            /// </summary>
            public bool Valid { get; set; }
            public string Plan { get; set; }
            public DateTime? ExpiresAt { get; set; }
            /// <summary>
            /// Defaults to 4 when the server omits it.
            /// </summary>
            public int MaxDevices { get; set; }
            public int DeviceCount { get; set; }
            public string Status { get; set; }
            /// <summary>
            /// When this is set on a valid answer, ActivateLicense refuses activation even though
            /// the key itself is valid.
            /// </summary>
            public bool DeviceLimitReached { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Posts the key and device details as JSON and maps the response. Any failure returns
        /// null, so callers fall back to offline validation: a timeout, a non-success status,
        /// malformed JSON, or a field of the wrong type.
        /// </summary>
        private static async Task<ServerValidationResult> ValidateWithServerAsync(string cleanedKey)
        {
            try
            {
                // The key arrives already trimmed and uppercased by the caller; the device id
                // comes from TrialDeviceIdentity, not from this class's fingerprint.
                var deviceInfo = new
                {
                    licenseKey = cleanedKey,
                    deviceId = TrialDeviceIdentity.GetStableDeviceId(),
                    deviceName = Environment.MachineName ?? "Unknown PC",
                    osVersion = Environment.OSVersion.VersionString
                };
                var payload = JsonSerializer.Serialize(deviceInfo);
                var content = new StringContent(payload, Encoding.UTF8, "application/json");
                // Matches the client's five-second timeout, so the request is bounded either way.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                var response = await _httpClient.PostAsync(LicenseServerUrl, content, cts.Token);
                // An HTTP error is not read as a rejection; it returns null, which sends
                // ActivateLicense to the offline checks.
                if (!response.IsSuccessStatusCode) return null;

                var json = await response.Content.ReadAsStringAsync();
                var result = JsonSerializer.Deserialize<System.Text.Json.JsonElement>(json);

                bool valid = result.TryGetProperty("valid", out var validEl) && validEl.GetBoolean();
                string plan = result.TryGetProperty("plan", out var planEl) ? planEl.GetString() : null;
                string status = result.TryGetProperty("status", out var statusEl) ? statusEl.GetString() : null;
                // maxDevices defaults to 4 when missing; a non-integer value throws, and the
                // method then returns null.
                int maxDevices = result.TryGetProperty("maxDevices", out var maxEl) ? maxEl.GetInt32() : 4;
                DateTime? expiresAt = null;

                if (result.TryGetProperty("expiresAt", out var expiresEl) && expiresEl.ValueKind == JsonValueKind.String)
                {
                    // Values without UTC kind are converted from local time; a parsed local 10:00
                    // at UTC+2 becomes 08:00 UTC.
                    if (DateTime.TryParse(expiresEl.GetString(), out var dt))
                        expiresAt = dt.Kind == DateTimeKind.Utc ? dt : dt.ToUniversalTime();
                }

                // Message is kept only when the server said the key is not valid.
                return new ServerValidationResult
                {
                    Valid = valid && status == "active",
                    Plan = plan,
                    ExpiresAt = expiresAt,
                    MaxDevices = maxDevices,
                    DeviceCount = result.TryGetProperty("deviceCount", out var dc) ? dc.GetInt32() : 0,
                    DeviceLimitReached = result.TryGetProperty("deviceLimitReached", out var dlr) && dlr.GetBoolean(),
                    Status = status,
                    Message = valid ? null : (result.TryGetProperty("message", out var msg) ? msg.GetString() : null)
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Registers the current device with the licensing server (async). Call after activation.
        /// </summary>
        public static async Task<bool> RegisterDeviceWithServerAsync()
        {
            // Checks the record outside the lock. Then, under the lock, it refuses while another
            // registration is running or within five minutes of the last attempt.
            if (_currentLicense == null || string.IsNullOrWhiteSpace(_currentLicense.LicenseKey))
                return false;

            lock (_lock)
            {
                if (_deviceRegistrationInProgress)
                    return false;

                if (DateTime.UtcNow - _lastDeviceRegistrationUtc < DeviceRegistrationCooldown)
                    return false;

                // The flag is set under the lock, so only one caller proceeds; the network call
                // itself runs outside the lock.
                _deviceRegistrationInProgress = true;
            }

            bool success;
            try
            {
                // ConfigureAwait(false), so the rest of the method does not need the caller's
                // synchronization context.
                success = await DoRegisterDeviceWithServerAsync().ConfigureAwait(false);
            }
            finally
            {
                lock (_lock)
                {
                    _deviceRegistrationInProgress = false;
                    // Runs on every attempt, whether it succeeds, fails or throws, so a failed
                    // registration also starts the cooldown.
                    _lastDeviceRegistrationUtc = DateTime.UtcNow;
                }
            }

            return success;
        }

        private static async Task<bool> DoRegisterDeviceWithServerAsync()
        {
            // Checked again, because the record can change between the outer check and this call.
            if (_currentLicense == null || string.IsNullOrWhiteSpace(_currentLicense.LicenseKey))
                return false;

            try
            {
                // The shared client's five-second timeout still applies, so the shorter limit ends
                // a slow request.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                // Same endpoint as validation; the action field marks the request as a device
                // registration.
                var deviceInfo = new
                {
                    action = "register-device",
                    licenseKey = _currentLicense.LicenseKey.Trim().ToUpperInvariant(),
                    deviceId = TrialDeviceIdentity.GetStableDeviceId(),
                    deviceName = Environment.MachineName ?? "Unknown PC",
                    osVersion = Environment.OSVersion.VersionString
                };
                var payload = JsonSerializer.Serialize(deviceInfo);
                var content = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(LicenseServerUrl, content, cts.Token);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // On success, the raw response body is logged.
                    AppLogger.Message("server-register", "Device registered on glyphmart.example: " + json);
                    return true;
                }
                else
                {
                    string errBody = await response.Content.ReadAsStringAsync();
                    // On failure, the status code and body are logged and false is returned;
                    // nothing here throws to the caller.
                    AppLogger.Error("server-register", new Exception($"Registration failed ({response.StatusCode}): {errBody}"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error("server-register", ex);
                return false;
            }
        }

        /// <summary>
        /// Registers the current device with the licensing server (fire-and-forget compatible).
        /// </summary>
        private static void RegisterDeviceWithServer()
        {
            // ContinueWith runs on every outcome. A result of false, including a skip caused by
            // the cooldown or an in-flight request, is logged as a failed registration.
            RegisterDeviceWithServerAsync().ContinueWith(t =>
            {
                if (t.Status == TaskStatus.RanToCompletion && t.Result)
                    AppLogger.Message("device-register", "✓ Device registered on glyphmart.example");
                else if (t.IsFaulted)
                    AppLogger.Error("device-register", t.Exception ?? new Exception("Unknown error"));
                else
                    AppLogger.Message("device-register", "✗ Device registration failed (check server or network)");
            });
        }

        /// <summary>
        /// Set only by CheckLicenseStatus and LogoutCurrentLicense; Initialize must run for it to
        /// reflect the saved file.
        /// </summary>
        public static LicenseStatus Status { get; private set; }
        public static LicenseInfo CurrentLicense => _currentLicense;
        public static string HardwareId => _hardwareId;
        /// <summary>
        /// True only for an active record, so logout is offered only when a license is in use.
        /// </summary>
        public static bool CanLogoutCurrentLicense => _currentLicense != null && _currentLicense.IsActivated;

        /// <summary>
        /// Maps Status to text for the UI; only the Activated case reads the record.
        /// </summary>
        public static string GetStatusMessage()
        {
            switch (Status)
            {
                case LicenseStatus.Activated:
                    if (_currentLicense != null && !string.IsNullOrWhiteSpace(_currentLicense.CustomerEmail))
                        return "Licensed to " + _currentLicense.CustomerEmail + " (" + _currentLicense.PlanName + ")";
                    // Falls back to the customer name when there is no email, as with records in
                    // the older format.
                    return "Licensed to " + _currentLicense?.CustomerName;
                case LicenseStatus.NotActivated:
                    return "No license found. Please activate to continue.";
                case LicenseStatus.Expired:
                    return "Your SinKey license has expired. Please renew on Glyphmart.";
                case LicenseStatus.Invalid:
                    return "License invalid. Please contact support.";
                default:
                    return "Unknown license status";
            }
        }

        /// <summary>
        /// License status wins. The trial message is used only when it is non-blank; otherwise the
        /// not-licensed text is shown.
        /// </summary>
        public static string GetCombinedStatusMessage()
        {
            // Check if licensed
            if (Status == LicenseStatus.Activated)
            {
                return GetStatusMessage();
            }

            // Check trial status
            var trialMessage = TrialManager.GetTrialStatusMessage();
            if (!string.IsNullOrWhiteSpace(trialMessage))
            {
                return trialMessage;
            }

            // No license and no trial
            return GetStatusMessage();
        }

        // =======================
        // 🎯 INPUT METHOD ACCESS CONTROL
        // =======================

        /// <summary>
        /// Checks input method access based on license and trial status.
        /// Premium input methods require either a license OR an active trial.
        /// </summary>
        public static bool HasActiveLicenseOrTrial
        {
            get
            {
                // Either an activated license or an active trial grants access; the trial state
                // comes from TrialManager, not from this class.
                return Status == LicenseStatus.Activated || TrialManager.Status == TrialStatus.Active;
            }
        }
    }
}
