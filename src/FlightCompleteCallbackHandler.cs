/// <summary>
/// Declares a parameterless callback raised when a flight completes.
/// </summary>
public delegate void FlightCompleteCallbackHandler();
