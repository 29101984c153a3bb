/*
 * Enumerations for license and trial states, license plans and theme choice. TrialAnchorKind is a
 * bit-flag set, so several anchor kinds combine in one value.
 */
using System;

namespace SinKey.Core;

public enum LicenseStatus
{
    NotActivated,
    Activated,
    Invalid,
    Expired
}

public enum TrialStatus
{
    NotStarted,
    Active,
    Expired,
    DeviceMismatch,
    Tampered
}

[Flags]
internal enum TrialAnchorKind
{
    None = 0,
    LocalFile = 1,
    Registry = 2,
    CommonFile = 4,
    TrustedProtectedFile = 8,
    UserStore = 16
}

public enum SinKeyLicensePlan
{
    Monthly,
    Yearly,
    Lifetime
}

public enum ThemeVariant
{
    Dark,
    White
}
