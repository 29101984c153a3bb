/*
 * Tracks one fixed-length free trial per device and Windows account, with all status in static
 * fields guarded by a single lock. Initialize and StartTrial both run InitializeCore, which loads
 * the record through SecureTrialStore, migrates an older encrypted XML trial file, checks device
 * and clock, saves a raised observed time and sets the status. StartTrial then asks a server
 * whether this device may start a trial, saves a new record, reads it back and registers it in the
 * background. While the trial is active, a 30-second timer runs Checkpoint, which compares the
 * wall clock against the stored maximum and a Stopwatch baseline, saves progress and switches to
 * Expired at the end. Any failure to read, save or verify ends in the Tampered status with a
 * message meant for the user.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;
using Timer = System.Threading.Timer;

namespace SinKey.Core
{
    public static class TrialManager
    {
        private const string TrialFileName = "trial.dat";
        private const int TrialDays = 7;
        private static readonly TimeSpan TrialDuration = TimeSpan.FromDays(TrialDays);
        /// <summary>
        /// This is how far the wall clock may sit behind the stored maximum or the Stopwatch before
        /// it counts as moved back. With a stored maximum of 10:00, a clock reading of 9:59 passes
        /// and 9:57 fails.
        /// </summary>
        private static readonly TimeSpan ClockRollbackTolerance = TimeSpan.FromMinutes(2);
        private static readonly TimeSpan CheckpointInterval = TimeSpan.FromSeconds(30);
        /// <summary>
        /// This is the minimum gap between saves of the observed maximum. With 30-second ticks,
        /// roughly every second tick writes to disk.
        /// </summary>
        private static readonly TimeSpan PersistInterval = TimeSpan.FromMinutes(1);

        private static readonly string _trialFilePath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SinKey",
            TrialFileName);

        /// <summary>
        /// Every public member and the timer callback take this lock. InitializeCore and the
        /// private helpers assume the caller already holds it, and Monitor locks are re-entrant, so
        /// nested calls such as GetRemainingDays inside GetTrialStatusMessage are allowed.
        /// </summary>
        private static readonly object _lock = new object();
        private const string TrialServerUrl = "https://shop.example/api/licenses?action=trial";
        private static readonly HttpClient _trialHttpClient = new HttpClient();

        /// <summary>
        /// This is the display copy derived from _secureState. This class never sets it to null.
        /// </summary>
        private static TrialInfo? _currentTrial;
        /// <summary>
        /// This is the record as last loaded or saved. Checkpoint changes it in place before saving
        /// it.
        /// </summary>
        private static SecureTrialState? _secureState;
        private static SecureTrialStore? _store;
        private static TrialStatus _status = TrialStatus.NotStarted;
        private static string _statusDetail = string.Empty;
        private static Timer? _checkpointTimer;
        /// <summary>
        /// The wall-clock time and the Stopwatch timestamp are captured together for one trial id.
        /// A timestamp of 0 means there is no baseline.
        /// </summary>
        private static DateTime _sessionClockBaselineUtc;
        private static long _sessionClockBaselineTimestamp;
        private static string? _sessionClockTrialId;

        /// <summary>
        /// Gets the current trial status.
        /// </summary>
        public static TrialStatus Status
        {
            get { lock (_lock) { return _status; } }
        }

        /// <summary>
        /// Gets the current trial information.
        /// </summary>
        public static TrialInfo? CurrentTrial
        {
            // Callers get a copy, so they cannot change the stored instance.
            get { lock (_lock) { return CloneTrialInfo(_currentTrial); } }
        }

        public static int TrialPeriodDays => TrialDays;

        public static string StatusDetail
        {
            get { lock (_lock) { return _statusDetail; } }
        }

        static TrialManager()
        {
            _currentTrial = NewUnusedTrial();
            _trialHttpClient.DefaultRequestHeaders.UserAgent.ParseAdd("SinKey-Desktop/1.0");
        }
        
        /// <summary>
        /// Initializes trial system and checks existing trial status.
        /// </summary>
        public static void Initialize()
        {
            lock (_lock)
            {
                // Each call runs the full load again, including the server check when no record
                // exists.
                InitializeCore();
            }
        }
        
        /// <summary>
        /// Starts a new free trial. Trial is activated immediately.
        /// </summary>
        /// <param name="message">Result message</param>
        /// <returns>True if trial started successfully</returns>
        public static bool StartTrial(out string message)
        {
            lock (_lock)
            {
                // Reloading first makes the status checks below reflect what is stored, not an
                // older in-memory status.
                InitializeCore();
                message = string.Empty;

                if (_status == TrialStatus.Active)
                {
                    message = "You are already on a free trial.";
                    return true;
                }

                if (_status == TrialStatus.Expired)
                {
                    message = "Your free trial has expired. Please purchase a license on shop.example.";
                    return false;
                }

                if (_status == TrialStatus.DeviceMismatch)
                {
                    message = "Trial state belongs to another device. Please contact support.";
                    return false;
                }

                if (_status == TrialStatus.Tampered)
                {
                    message = string.IsNullOrWhiteSpace(_statusDetail)
                        ? "Trial state could not be verified. Please activate SinKey or contact support."
                        : _statusDetail;
                    return false;
                }

                string deviceId = TrialDeviceIdentity.GetStableDeviceId();

                // Server-side one-shot trial check
                bool eligible = Task.Run(() => CheckServerTrialEligibilityAsync(deviceId)).GetAwaiter().GetResult();
                // The eligibility call returns true on a timeout, an exception or a non-success
                // status. Only a successful reply whose "eligible" property is not true blocks the
                // start.
                if (!eligible)
                {
                    message = "Your free trial has already been used on this device. Please purchase a license on shop.example.";
                    return false;
                }

                DateTime now = DateTime.UtcNow;
                // Only NotStarted reaches this point. The one case where InitializeCore fails to
                // build the store ends in Tampered, which returned above, so _store is set after
                // this call.
                EnsureStore(deviceId);
                // Revision 1 and a maximum equal to the start are enough to pass ValidateState on
                // the next load.
                var secureState = new SecureTrialState
                {
                    FormatVersion = 2,
                    TrialId = Guid.NewGuid().ToString("N"),
                    DeviceId = deviceId,
                    DeviceName = Environment.MachineName,
                    StartUtcTicks = now.Ticks,
                    EndUtcTicks = now.Add(TrialDuration).Ticks,
                    MaxObservedUtcTicks = now.Ticks,
                    HasUsedTrial = true,
                    Revision = 1,
                };

                try
                {
                    _store!.SaveNew(secureState);
                    // Reading both copies back after the save catches a save that left no readable
                    // record or a different trial. Either case throws and ends in Tampered.
                    TrialStateLoadResult verification = _store.Load();
                    if (!verification.IsTampered && verification.HasState && verification.State != null)
                    {
                        if (!StatesRepresentSameTrial(secureState, verification.State))
                        {
                            throw new InvalidDataException("Secure trial state changed while it was being saved.");
                        }
                    }
                    else
                    {
                        throw new InvalidDataException("Secure trial state could not be verified after saving.");
                    }
                    // The read-back copy is applied so that memory matches what is stored.
                    ApplyState(verification.State);
                    _status = TrialStatus.Active;
                    _statusDetail = string.Empty;
                    // A new trial id always gets a fresh baseline, unlike
                    // EnsureSessionClockBaseline.
                    ResetSessionClockBaseline(now, verification.State.TrialId);
                    EnsureCheckpointTimer();
                    // The registration runs in the background. Its result is discarded, and its
                    // failures are swallowed inside RegisterTrialOnServerAsync.
                    _ = Task.Run(() => RegisterTrialOnServerAsync(deviceId, verification.State.TrialId, verification.State.DeviceName)).ConfigureAwait(false);

                    message = $"Free trial activated! You have {TrialDays} days remaining.\n" +
                              $"Expires: {_currentTrial.EndUtc.ToLocalTime():yyyy-MM-dd HH:mm}";
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception lands here, including a failed read-back, so a partly saved
                    // trial leaves the status Tampered.
                    AppLogger.Error("trial-secure-enrollment", ex);
                    MarkTampered("SinKey could not securely save the trial on this Windows account. Please contact support.");
                    message = _statusDetail;
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Gets remaining trial days.
        /// </summary>
        /// <returns>Days remaining, or 0 if expired</returns>
        public static int GetRemainingDays()
        {
            lock (_lock)
            {
                // Besides returning a count, this call can change the status to Expired or
                // Tampered.
                if (_status != TrialStatus.Active || _currentTrial == null)
                    return 0;

                DateTime nowUtc = DateTime.UtcNow;
                // ValidateLiveClock marks the trial Tampered itself, so this only has to return 0.
                if (!ValidateLiveClock(nowUtc)) return 0;
                if (nowUtc >= _currentTrial.EndUtc)
                {
                    _status = TrialStatus.Expired;
                    _statusDetail = string.Empty;
                    StopCheckpointTimer();
                    return 0;
                }

                // Round up partial days so users don't see "0 days" when they have a few hours left
                double daysRemaining = (_currentTrial.EndUtc - nowUtc).TotalDays;
                // With 2 days and 3 hours left, 2.125 rounds up to 3. A trial started exactly now
                // shows 7.
                return Math.Max(0, (int)Math.Ceiling(daysRemaining));
            }
        }
        
        /// <summary>
        /// Gets the trial status message for UI display.
        /// </summary>
        public static string GetTrialStatusMessage()
        {
            lock (_lock)
            {
                switch (_status)
                {
                    case TrialStatus.NotStarted:
                        return "Try SinKey free for exactly " + TrialDays.ToString() + " days.";

                    case TrialStatus.Active:
                        // GetRemainingDays takes the same lock again, which is allowed because the
                        // lock is re-entrant.
                        int days = GetRemainingDays();
                        string endDate = _currentTrial?.EndUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "?";
                        return "Free trial: " + days.ToString() + " day" + (days == 1 ? "" : "s") + " remaining (expires " + endDate + ")";

                    case TrialStatus.Expired:
                        string expired = _currentTrial?.EndUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "?";
                        return "Free trial expired on " + expired + ". Get a license at shop.example.";

                    case TrialStatus.DeviceMismatch:
                        return "Trial state belongs to another device. Please contact support.";

                    case TrialStatus.Tampered:
                        return string.IsNullOrWhiteSpace(_statusDetail)
                            ? "Trial state could not be verified. Please activate SinKey or contact support."
                            : _statusDetail;

                    default:
                        return string.Empty;
                }
            }
        }

        private static void InitializeCore()
        {
            // The timer is stopped first and restarted only when the result is Active, so it never
            // keeps running for an expired, tampered or unstarted trial.
            StopCheckpointTimer();

            string deviceId;
            try
            {
                deviceId = TrialDeviceIdentity.GetStableDeviceId();
                EnsureStore(deviceId);
            }
            catch (Exception ex)
            {
                AppLogger.Error("trial-device-id", ex);
                MarkTampered("SinKey could not verify this device for the free trial. Please contact support.");
                return;
            }

            TrialStateLoadResult loaded;
            try
            {
                // EnsureStore has succeeded here, so _store is set.
                loaded = _store!.Load();
            }
            catch (Exception ex)
            {
                AppLogger.Error("trial-secure-load", ex);
                MarkTampered("Trial state could not be read securely. Please activate SinKey or contact support.");
                return;
            }

            if (loaded.IsLegacyCandidate)
            {
                // Migration writes a new-format record to both places, and the reload below then
                // goes through the normal checks.
                if (!TryMigrateLegacyTrial(loaded.LegacyBytes!, deviceId, out string migrationError))
                {
                    MarkTampered(migrationError);
                    return;
                }
                loaded = _store.Load();
            }

            if (loaded.IsTampered)
            {
                MarkTampered(string.IsNullOrWhiteSpace(loaded.Error)
                    ? "Trial state could not be verified. Please activate SinKey or contact support."
                    : loaded.Error!);
                return;
            }

            // No record exists in either place, so in-memory trial data and the clock baseline are
            // cleared.
            if (!loaded.HasState)
            {
                _secureState = null;
                _currentTrial = NewUnusedTrial();
                _status = TrialStatus.NotStarted;
                _statusDetail = string.Empty;
                ClearSessionClockBaseline();
                
                // Check server for one-shot trial eligibility
                try
                {
                    // A server reply saying the trial was used turns the status into Expired even
                    // though no record exists on this device.
                    bool eligible = Task.Run(() => CheckServerTrialEligibilityAsync(deviceId)).GetAwaiter().GetResult();
                    if (!eligible)
                    {
                        _status = TrialStatus.Expired;
                        _statusDetail = "Your free trial has already been used on this device.";
                    }
                }
                catch 
                { 
                    // If server is unreachable, allow trial start
                }
                return;
            }

            SecureTrialState secureState = loaded.State!;
            // An invalid record is still kept for display, but no timer starts and the clock is
            // not checked.
            if (!ValidateState(secureState, deviceId, out TrialStatus invalidStatus, out string invalidReason))
            {
                _secureState = secureState;
                _currentTrial = ToTrialInfo(secureState);
                _status = invalidStatus;
                _statusDetail = invalidReason;
                return;
            }

            DateTime now = DateTime.UtcNow;
            DateTime maxObserved = UtcFromTicks(secureState.MaxObservedUtcTicks);
            DateTime startedAt = UtcFromTicks(secureState.StartUtcTicks);
            // With a stored maximum of 12:00 and a clock reading of 11:57, 11:57 plus 2 minutes is
            // still before 12:00, so the clock counts as moved back.
            if (now + ClockRollbackTolerance < maxObserved || now + ClockRollbackTolerance < startedAt)
            {
                _secureState = secureState;
                _currentTrial = ToTrialInfo(secureState);
                MarkTampered("The Windows clock moved backwards. Correct the date and time, then restart SinKey.");
                return;
            }

            try
            {
                if (loaded.NeedsRepair)
                {
                    // The repair writes the chosen copy unchanged to both places, without raising
                    // its revision.
                    _store.SaveExisting(secureState);
                }

                if (now > maxObserved)
                {
                    // Raising the maximum and the revision together means that after an
                    // interrupted save, Load can tell which copy is newer.
                    secureState.MaxObservedUtcTicks = Math.Max(secureState.MaxObservedUtcTicks, now.Ticks);
                    secureState.Revision++;
                    _store.SaveExisting(secureState);
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error("trial-secure-checkpoint", ex);
                _secureState = secureState;
                _currentTrial = ToTrialInfo(secureState);
                MarkTampered("Trial security state could not be updated. Please activate SinKey or contact support.");
                return;
            }

            ApplyState(secureState);
            // The trial has expired when the current time has reached the stored end. Only an
            // active trial gets a timer.
            _status = now >= _currentTrial.EndUtc ? TrialStatus.Expired : TrialStatus.Active;
            _statusDetail = string.Empty;
            // Rerunning Initialize for the same trial keeps the first baseline, so changes to the
            // clock made earlier in the session are still measured.
            EnsureSessionClockBaseline(now, secureState.TrialId);

            if (_status == TrialStatus.Active)
            {
                EnsureCheckpointTimer();
            }
        }

        private static bool TryMigrateLegacyTrial(byte[] legacyBytes, string deviceId, out string error)
        {
            // This general message stays in place unless a later check sets a more specific one.
            error = "Existing trial state could not be verified. Please activate SinKey or contact support.";
            try
            {
                // An empty file or one larger than 64 KiB is rejected before decryption.
                if (legacyBytes == null || legacyBytes.Length == 0 || legacyBytes.Length > 64 * 1024)
                {
                    return false;
                }

                // This strips a byte order mark and surrounding whitespace from the Base64 text.
                string text = Encoding.UTF8.GetString(legacyBytes).Trim('\uFEFF', '\r', '\n', ' ', '\t');
                string xml = DecryptLegacyTrial(text);
                var serializer = new XmlSerializer(typeof(TrialInfo));
                TrialInfo? legacy;
                using (var reader = new StringReader(xml))
                {
                    legacy = serializer.Deserialize(reader) as TrialInfo;
                }

                if (legacy == null || !legacy.HasUsedTrial)
                {
                    return false;
                }

                string hardwareId = LicenseManager.HardwareId;
                // An empty HardwareId from LicenseManager counts as belonging to another device.
                if (string.IsNullOrWhiteSpace(hardwareId) ||
                    !hardwareId.Equals(legacy.HardwareId, StringComparison.OrdinalIgnoreCase))
                {
                    error = "Existing trial state belongs to another device. Please contact support.";
                    return false;
                }

                DateTime legacyStart = NormalizeLegacyUtc(legacy.StartUtc);
                DateTime legacyEnd = NormalizeLegacyUtc(legacy.EndUtc);
                // DateTime.MinValue marks a missing time, and the old record must span exactly the
                // trial period.
                if (legacyStart == DateTime.MinValue || legacyEnd == DateTime.MinValue ||
                    legacyEnd - legacyStart != TrialDuration)
                {
                    return false;
                }

                DateTime now = DateTime.UtcNow;
                // The old record has no observed maximum, so only its start can be checked against
                // the clock.
                if (now + ClockRollbackTolerance < legacyStart)
                {
                    error = "The Windows clock moved backwards. Correct the date and time, then restart SinKey.";
                    return false;
                }

                // The migrated record gets a new TrialId and this device's hashed id, not the old
                // HardwareId, and its maximum is at least the current time.
                var migrated = new SecureTrialState
                {
                    FormatVersion = 2,
                    TrialId = Guid.NewGuid().ToString("N"),
                    DeviceId = deviceId,
                    DeviceName = string.IsNullOrWhiteSpace(legacy.DeviceName) ? Environment.MachineName : legacy.DeviceName,
                    StartUtcTicks = legacyStart.Ticks,
                    EndUtcTicks = legacyEnd.Ticks,
                    MaxObservedUtcTicks = Math.Max(legacyStart.Ticks, now.Ticks),
                    HasUsedTrial = true,
                    Revision = 1,
                };

                // SaveNew writes both places, so the following Load sees two matching copies.
                _store!.SaveNew(migrated);
                return true;
            }
            catch (Exception ex)
            {
                AppLogger.Error("trial-legacy-migration", ex);
                return false;
            }
        }

        private static bool ValidateState(SecureTrialState? state, string expectedDeviceId, out TrialStatus invalidStatus, out string reason)
        {
            // Every failure except a device mismatch reports Tampered. The device is compared only
            // after the format checks pass.
            invalidStatus = TrialStatus.Tampered;
            reason = "Trial state could not be verified. Please activate SinKey or contact support.";

            if (state == null || state.FormatVersion != 2 || !state.HasUsedTrial ||
                state.Revision < 1 || string.IsNullOrWhiteSpace(state.TrialId) ||
                !Guid.TryParseExact(state.TrialId, "N", out _))
            {
                return false;
            }

            if (!string.Equals(state.DeviceId, expectedDeviceId, StringComparison.Ordinal))
            {
                invalidStatus = TrialStatus.DeviceMismatch;
                reason = "Trial state belongs to another device. Please contact support.";
                return false;
            }

            try
            {
                // UtcFromTicks throws for ticks outside the DateTime range, and the catch below
                // treats that as invalid.
                DateTime start = UtcFromTicks(state.StartUtcTicks);
                DateTime end = UtcFromTicks(state.EndUtcTicks);
                DateTime maxObserved = UtcFromTicks(state.MaxObservedUtcTicks);
                if (end - start != TrialDuration || maxObserved < start)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            const TrialAnchorKind requiredAnchors = TrialAnchorKind.LocalFile | TrialAnchorKind.Registry;
            // Both places must be flagged. TrustedProtectedFile and UserStore may also be set, but
            // any other bit makes the record invalid.
            if ((state.ExpectedAnchors & requiredAnchors) != requiredAnchors ||
                (state.ExpectedAnchors & ~(requiredAnchors | TrialAnchorKind.TrustedProtectedFile | TrialAnchorKind.UserStore)) != 0)
            {
                return false;
            }

            return true;
        }

        private static bool ValidateLiveClock(DateTime nowUtc)
        {
            // This returns false without changing the status when no record is loaded.
            if (_secureState == null) return false;
            DateTime maxObserved = UtcFromTicks(_secureState.MaxObservedUtcTicks);
            // A record saved by a session that ran later than the current clock reading also fails
            // this check.
            if (nowUtc + ClockRollbackTolerance < maxObserved)
            {
                MarkTampered("The Windows clock moved backwards. Correct the date and time, then restart SinKey.");
                return false;
            }

            // Both paths that set Active set a baseline first, so a timestamp of 0 is not measured
            // here.
            TimeSpan actualElapsed = Stopwatch.GetElapsedTime(_sessionClockBaselineTimestamp);
            TimeSpan clockElapsed = nowUtc - _sessionClockBaselineUtc;
            // If the baseline is 10:00 and the clock is set back an hour at 10:30, the wall clock
            // shows -30 minutes while the Stopwatch shows 30, so -28 < 30 and the trial is marked.
            // A clock moved forward passes this check.
            if (clockElapsed + ClockRollbackTolerance < actualElapsed)
            {
                MarkTampered("The Windows clock changed while SinKey was running. Correct the date and time, then restart SinKey.");
                return false;
            }

            return true;
        }

        private static void Checkpoint(object? state)
        {
            lock (_lock)
            {
                // A callback can still run after StopCheckpointTimer, so the status is checked
                // again under the lock.
                if (_status != TrialStatus.Active || _secureState == null || _store == null) return;

                DateTime now = DateTime.UtcNow;
                if (!ValidateLiveClock(now))
                {
                    StopCheckpointTimer();
                    return;
                }

                bool expired = now >= UtcFromTicks(_secureState.EndUtcTicks);
                DateTime persistedMax = UtcFromTicks(_secureState.MaxObservedUtcTicks);
                // With a saved maximum of 10:00:00, a tick at 10:00:30 skips the save and one at
                // 10:01:00 saves. Once the trial has expired, a save happens regardless.
                bool shouldPersistMax = expired || now - persistedMax >= PersistInterval;
                if (shouldPersistMax)
                {
                    try
                    {
                        _secureState.MaxObservedUtcTicks = Math.Max(_secureState.MaxObservedUtcTicks, now.Ticks);
                        _secureState.Revision++;
                        _store.SaveExisting(_secureState);
                        // This refreshes the display copy from the saved record.
                        _currentTrial = ToTrialInfo(_secureState);
                    }
                    catch (Exception ex)
                    {
                        AppLogger.Error("trial-runtime-checkpoint", ex);
                        MarkTampered("Trial security state could not be updated. Please activate SinKey or contact support.");
                        StopCheckpointTimer();
                        return;
                    }
                }

                if (expired)
                {
                    _status = TrialStatus.Expired;
                    _statusDetail = string.Empty;
                    StopCheckpointTimer();
                }
            }
        }

        private static void EnsureStore(string deviceId)
        {
            // A new store is created only when the hashed device id differs from the one the
            // current store was built with.
            if (_store == null || !string.Equals(_store.DeviceId, deviceId, StringComparison.Ordinal))
            {
                _store = new SecureTrialStore(_trialFilePath, deviceId);
            }
        }

        private static void ApplyState(SecureTrialState state)
        {
            _secureState = state;
            _currentTrial = ToTrialInfo(state);
        }

        private static TrialInfo ToTrialInfo(SecureTrialState state)
        {
            // A null state yields the unused trial.
            if (state == null) return NewUnusedTrial();
            return new TrialInfo
            {
                HardwareId = state.DeviceId,
                StartUtc = UtcFromTicks(state.StartUtcTicks),
                EndUtc = UtcFromTicks(state.EndUtcTicks),
                HasUsedTrial = state.HasUsedTrial,
                DeviceName = state.DeviceName,
            };
        }

        private static TrialInfo? CloneTrialInfo(TrialInfo? source)
        {
            if (source == null) return null;
            return new TrialInfo
            {
                HardwareId = source.HardwareId,
                StartUtc = source.StartUtc,
                EndUtc = source.EndUtc,
                HasUsedTrial = source.HasUsedTrial,
                DeviceName = source.DeviceName,
            };
        }

        private static TrialInfo NewUnusedTrial()
        {
            return new TrialInfo
            {
                HasUsedTrial = false
            };
        }

        private static DateTime UtcFromTicks(long ticks)
        {
            return new DateTime(ticks, DateTimeKind.Utc);
        }

        private static DateTime NormalizeLegacyUtc(DateTime value)
        {
            // MinValue is returned unchanged so the caller can treat it as missing.
            if (value == DateTime.MinValue) return value;
            if (value.Kind == DateTimeKind.Utc) return value;
            if (value.Kind == DateTimeKind.Local) return value.ToUniversalTime();
            // An Unspecified time is taken as UTC without any conversion. A Local time is
            // converted.
            return DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        private static bool StatesRepresentSameTrial(SecureTrialState left, SecureTrialState right)
        {
            // Only identity fields are compared. Revision, the observed maximum and the anchor
            // flags may differ.
            return left != null && right != null &&
                   string.Equals(left.TrialId, right.TrialId, StringComparison.Ordinal) &&
                   string.Equals(left.DeviceId, right.DeviceId, StringComparison.Ordinal) &&
                   left.StartUtcTicks == right.StartUtcTicks &&
                   left.EndUtcTicks == right.EndUtcTicks &&
                   left.HasUsedTrial == right.HasUsedTrial;
        }

        private static string DecryptLegacyTrial(string encryptedText)
        {
            // The key is the 32-byte SHA-256 of a fixed string, which gives AES-256 in CBC mode
            // with PKCS7 padding.
            byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("LEGACY_TRIAL_KEY_PLACEHOLDER"));
            byte[] iv = Encoding.UTF8.GetBytes("SinKeyTrIV00!");
            // Text that is not valid Base64 throws here, and TryMigrateLegacyTrial catches the
            // exception and reports a failure.
            byte[] cipherBytes = Convert.FromBase64String(encryptedText);

            try
            {
                using var aes = Aes.Create();
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                using var memStream = new System.IO.MemoryStream(cipherBytes);
                using var cryptoStream = new CryptoStream(memStream, aes.CreateDecryptor(), CryptoStreamMode.Read);
                using var sr = new System.IO.StreamReader(cryptoStream, Encoding.UTF8);
                return sr.ReadToEnd();
            }
            finally
            {
                // The local key, IV and ciphertext buffers are wiped whether decryption succeeds
                // or fails.
                CryptographicOperations.ZeroMemory(key);
                CryptographicOperations.ZeroMemory(iv);
                CryptographicOperations.ZeroMemory(cipherBytes);
            }
        }

        private static void EnsureSessionClockBaseline(DateTime nowUtc, string trialId)
        {
            // A baseline is set only when none exists or the trial id has changed.
            if (_sessionClockBaselineTimestamp == 0 ||
                !string.Equals(_sessionClockTrialId, trialId, StringComparison.Ordinal))
            {
                ResetSessionClockBaseline(nowUtc, trialId);
            }
        }

        private static void ResetSessionClockBaseline(DateTime nowUtc, string trialId)
        {
            _sessionClockBaselineUtc = nowUtc;
            _sessionClockBaselineTimestamp = Stopwatch.GetTimestamp();
            _sessionClockTrialId = trialId;
        }

        private static void ClearSessionClockBaseline()
        {
            // The timestamp 0 left here is what EnsureSessionClockBaseline takes to mean no
            // baseline.
            _sessionClockBaselineUtc = default;
            _sessionClockBaselineTimestamp = 0;
            _sessionClockTrialId = null;
        }

        private static void EnsureCheckpointTimer()
        {
            // Only one timer exists at a time. The first tick comes after one full interval.
            if (_checkpointTimer != null) return;
            _checkpointTimer = new Timer(Checkpoint, null, CheckpointInterval, CheckpointInterval);
        }

        private static void StopCheckpointTimer()
        {
            Timer? timer = _checkpointTimer;
            // Clearing the field before disposing lets EnsureCheckpointTimer create a new timer
            // afterwards.
            _checkpointTimer = null;
            try
            {
                timer?.Dispose();
            }
            catch
            {
                // Timer disposal is best-effort.
            }
        }

        private static async Task<bool> CheckServerTrialEligibilityAsync(string deviceId)
        {
            try
            {
                // The request is cancelled after 5 seconds, and the cancellation lands in the
                // catch below.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
                {
                    var response = await _trialHttpClient.GetAsync(
                        TrialServerUrl + "&deviceId=" + Uri.EscapeDataString(deviceId), cts.Token);
                    
                    if (!response.IsSuccessStatusCode)
                        return true; // If server unreachable, don't block user
                    
                    var json = await response.Content.ReadAsStringAsync();
                    var result = JsonSerializer.Deserialize<JsonElement>(json);
                    // A missing property gives false, meaning not eligible. A property that is not
                    // a boolean throws, and the catch then returns true.
                    bool eligible = result.TryGetProperty("eligible", out var e) && e.GetBoolean();
                    return eligible;
                }
            }
            catch 
            { 
                return true; // If server unreachable, don't block user
            }
        }
        
        private static async Task<bool> RegisterTrialOnServerAsync(string deviceId, string trialId, string? deviceName)
        {
            try
            {
                // The request body is JSON with deviceId, trialId and deviceName, and deviceName
                // falls back to the machine name.
                var payload = JsonSerializer.Serialize(new
                {
                    deviceId,
                    trialId,
                    deviceName = deviceName ?? Environment.MachineName,
                });
                var content = new StringContent(payload, Encoding.UTF8, "application/json");
                
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
                {
                    var response = await _trialHttpClient.PostAsync(TrialServerUrl, content, cts.Token);
                    return response.IsSuccessStatusCode;
                }
            }
            catch 
            { 
                return false;
            }
        }
        
        private static void MarkTampered(string? reason)
        {
            // This leaves _secureState and _currentTrial unchanged, so callers that want the
            // record shown set those first.
            _status = TrialStatus.Tampered;
            _statusDetail = string.IsNullOrWhiteSpace(reason)
                ? "Trial state could not be verified. Please activate SinKey or contact support."
                : reason!;
            StopCheckpointTimer();
        }

        private class TrialServerResponse
        {
            public bool Valid { get; set; }
            public bool Active { get; set; }
            public string? Message { get; set; }
            public int RemainingDays { get; set; }
            public string? ExpiresAt { get; set; }
        }
    }
}
