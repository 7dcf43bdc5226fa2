namespace ZenvaRen.Core.Errors;

/// <summary>
/// The properties saved by the app's previous version could not be read.
/// </summary>
public class LegacyApplicationDeserializationException : Exception
{
    public LegacyApplicationDeserializationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// A request failed because of its vehicle registration.
/// </summary>
public class VehicleRegistrationException<TRequest> : Exception
{
}
