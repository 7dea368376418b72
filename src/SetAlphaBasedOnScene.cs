/*
 * Gives the mesh its own copy of copyMat, coloured specificColor when the loaded scene is named
 * specificScene and normalColor otherwise, so copyMat itself keeps its colour.
 */
using UnityEngine;

public class SetAlphaBasedOnScene : TOEMonoBehavior {
	
	public Material copyMat;
	public Color normalColor;
	
	public Color specificColor;
	public string specificScene;
	
	void Awake(){
		Material instance = Instantiate(copyMat) as Material;
		GetComponent<MeshRenderer>().material = instance;
		
		Color resultingColor = normalColor;
		if(Application.loadedLevelName == specificScene)
			resultingColor = specificColor;
		
		instance.color = resultingColor;
	}	
}
