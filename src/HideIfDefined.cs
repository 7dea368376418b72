using UnityEngine;

public class HideIfDefined : MonoBehaviour {
	public bool big_fish;

	void Awake () {
#if UNITY_FLASH
		if (big_fish)
			SpriteRoot.hide(gameObject);
#endif//flash only
	}

}
