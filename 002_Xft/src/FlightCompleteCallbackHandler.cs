public delegate void FlightCompleteCallbackHandler();
