/*
 * Lists the affector kinds in Xft, from rotation and UV through to drag.
 */
namespace Xft{
public enum AFFECTORTYPE
{
	RotateAffector,
		UVAffector,
		UVRotAffector,
		ScaleAffector,
		ColorAffector,
		GravityAffector,
		BombAffector,
		AirFieldAffector,
		JetAffector,
		VortexAffector,
		TurbulenceAffector,
		DragAffector
}
}
