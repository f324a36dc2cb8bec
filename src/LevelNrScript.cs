/*
 * Shows the loaded scene's build index as "Level N" on this object's TextMesh once, at start.
 */
using UnityEngine;

public class LevelNrScript : MonoBehaviour {
	void Start () {
		TextMesh textMesh = (TextMesh)GetComponent (typeof (TextMesh));
		textMesh.text = "Level " + Application.loadedLevel.ToString ();
	}
	
	void Update () {
	
	}
	

}
