/// <summary>
/// Declares callbacks handed an animation's name while it plays and when it completes.
/// </summary>
public delegate void CurrentlyPlayingCallbackHandler( string animName );
public delegate void AnimationCompleteCallbackHandler( string animName );
