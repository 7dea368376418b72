/// <summary>
/// Effect event kinds with fixed ids, from camera shake up to time scale.
/// </summary>
public enum XftEventType
{
	CameraShake = 0,
	Sound = 1,
	Light = 2,
	CameraRadialBlur = 3,
	CameraGlow = 4,
	CameraRadialBlurMask = 5,
	CameraColorInverse = 6,
	TimeScale = 7
}
