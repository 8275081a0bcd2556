/*
 * Shows a character pose by toggling child objects about six times a second. Stand and sit each
 * show one object, while run plays a cycle in which each tick hides the previous frame and shows
 * the next.
 */
using UnityEngine;

public class FastAnimation : MonoBehaviour {

	public GameObject stand; //stand gameObject
	public GameObject sit; //seat gameObject
	public GameObject[] runnings; //running sequence gameObjects
	private Renderer[] seq; //sequence Init
	private int counter; //sequence Counter
	public enum AniMode {
		Sit,
		Stand,
		Run
	}
	public AniMode aniMode = AniMode.Stand;
	
	void Start () {
		InvokeRepeating("SlowUpdate", 0f, 0.1667f);
	}
		
	void SlowUpdate() {
		
		
		switch (aniMode) {
	    case AniMode.Run:
			stand.SetActive(false);
			sit.SetActive(false);
			
			//Fixed. run 6 sequences.
			if (counter-1 >= 0) {
				runnings[counter-1].SetActive(false);
			}
			else {
				runnings[runnings.Length-1].SetActive(false);
			}
			
			// At counter 0 the previous frame is the last one in runnings, so the cycle wraps;
			// with 6 frames, showing frame 0 hides frame 5.
			runnings[counter].SetActive(true);
			
			//the counter should be added on last.
			counter++;
		
			if (counter >= runnings.Length) {
				counter = 0;
			}
			
			break;
			
	    case AniMode.Sit:
			// Run frames are hidden in sit and stand so no cycle frame stays visible.
			turnOffAllRuns();
			sit.SetActive(true);
			stand.SetActive(false);
			break;
			
		case AniMode.Stand:
			turnOffAllRuns();
			sit.SetActive(false);
			stand.SetActive(true);
			break;				
		}
	}
		
	void turnOffAllRuns() {
		foreach (GameObject run in runnings) {
			run.SetActive(false);
		}
	}
}
