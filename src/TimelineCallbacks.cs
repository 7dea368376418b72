/// <summary>
/// Signature callbacks available in the timeline
/// </summary>

public delegate void TimelineCompleteCallbackHandler(UnityEngine.Object script);
