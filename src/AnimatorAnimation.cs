/// <summary>
/// Pairs a reported tag and a finish-state tag with the parameter writes that start and stop one
/// animation, plus a looping flag.
/// </summary>
public class AnimatorAnimation {	
	public string tag;
	public string finishTag;
	public AnimTransition startTransition;
	public AnimTransition stopTransition;
	public bool loopingAnim;
	
	public AnimatorAnimation() {
		tag = string.Empty;
		finishTag = string.Empty;
		startTransition = null;
		stopTransition = null;
		loopingAnim = false;
	}
}
