/*
 * Draws one button per explosion prefab, and each button spawns its prefab at (0,2,0).
 */
using UnityEngine;

public class demoGUI : MonoBehaviour {

	public GameObject[]  explosions;
	
	void OnGUI() {
		// The first half of the array goes in the left column and the rest in the right column, so
		// an odd extra item lands on the right.
		for (var i=0;i<explosions.Length/2;i++){
			GUI.color = new Color(1, 0.75f, 0.5f);
			if (GUI.Button (new Rect(10,10+(i*30),100,20), explosions[i].name)){
				Instantiate(explosions[i], new Vector3(0,2,0), Quaternion.identity);
			}
		}
		int n = 0;
		for (var i=explosions.Length/2;i<explosions.Length;i++){
			GUI.color = new Color(1, 0.75f, 0.5f);
			if (GUI.Button (new Rect(Screen.width-120,10+(n*30),100,20), explosions[i].name)){
				Instantiate(explosions[i], new Vector3(0,2,0), Quaternion.identity);
			}
			n++;
		}
	}
}
