/*
 * Copies the first argument of each session-cookie change callback into a Crashlytics custom key,
 * replacing that key's previous value.
 */
using Com.Quantummetric.Instrument;
using Firebase.Crashlytics;

namespace ZenvaRen.Mobile.Droid.Services;

public class QuantumMetricSessionCookieListener : SessionCookieOnChangeListener
{
    protected override void OnChange(string p0, string p1)
    {
        FirebaseCrashlytics.Instance.SetCustomKey("QuantumSessionCookie", p0);
    }
}
