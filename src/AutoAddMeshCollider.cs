using UnityEngine;

/// <summary>
/// Adds one MeshCollider per child every 0.05 seconds, so 200 children take about 10 seconds, then
/// hides the counter and sends GameStart upwards.
/// </summary>
public class AutoAddMeshCollider : MonoBehaviour {
	
	public Transform parentTransform;
	
	public TextMesh counterText;
	private int counter;
	
	public bool countProgress = true;
	public bool startGameWhenFinish = true;
	
	void Start () {
		//Send message delay 0.05 second
		InvokeRepeating("AddMesh", 0f, 0.05f);
        		counterText = GameObject.FindGameObjectWithTag("CounterText").GetComponent<TextMesh>();

	}
	
	void AddMesh() {
		//count mesh upload
		if (countProgress) {
			// Uses the count before this child, so 50 of 200 shows 25%. 100% is never shown
			// because the text is hidden on finish.
			counterText.text = Mathf.Round((float) counter/parentTransform.childCount*100).ToString() + "%";
		}
		//Check if mesh collider have been added
		Transform t = parentTransform.GetChild(counter);
		if (t.collider == null) {
	        t.gameObject.AddComponent<MeshCollider>();
			//turn off shadow
			if (t.renderer)
			{
				t.renderer.castShadows = false;
			}
			//turn on receive shadows
			if (t.renderer)
			{
				t.renderer.receiveShadows = true;
			}			
		}
		counter++;
		//finish..
		if (counter >= parentTransform.childCount) {
			StartGame();	
		}
	}
	
	void StartGame() {
		if (countProgress) {
			counterText.gameObject.SetActive(false);
		}
		
		//Stop sending message
		CancelInvoke("AddMesh");
		if (startGameWhenFinish) {
			SendMessageUpwards("GameStart");
		}
	}
	

}
