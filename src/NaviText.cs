/*
 * Shows on-screen text lines one after another, each kept up for a time proportional to its
 * length, with an optional full-screen texture per line. showTexts queues lines, FixedUpdate
 * counts physics steps and moves the queue on, and OnGUI draws the current line. Pausing hides the
 * line and stops the counting.
 */
using UnityEngine;

public class NaviText : MonoBehaviour {
	
	public Rect viewPort = new Rect(0.5f,0.5f,0.5f,0.25f);
	public GUIStyle guiStyle;
	public float delayFactor = 50;
	private float delayTime;
	private int counter;
	private int multi_text_counter;
	public bool isDisplaying;
	private string[] multi_texts;
	private Texture[] multi_textures;
	private string textToDisplay;
	private Texture textureToDisplay;
	private bool isPaused;
	private bool isEnabledTextures;
	public float totalTime;
	
	public void GamePause(){
		isPaused = true;
	}
	
	public void GameResume() {
		isPaused = false;
	}
	
	public void disableTextures () {
		isEnabledTextures = false;
	}
	
	public void showGUIs (Texture[] textures) {
		multi_textures = textures;
		isEnabledTextures = true;
	}
	
	public void showTexts (string[] texts) {
		multi_texts = texts;
		// A new queue starts at its first line, also when it replaces one still playing.
		multi_text_counter = 0;
		
		int tCount = 0;
		foreach(string t in texts){
			tCount += t.Length;
		}
		// totalTime is an estimate in seconds of how long the whole queue takes: total characters
		// × delayFactor steps × seconds per step.
		totalTime = tCount * delayFactor * Time.fixedDeltaTime;
	}
	
	public void showText (string text) {
		counter = 0;
		// The display time is counted in FixedUpdate steps; "Roger" at the default factor of 50
		// lasts 250 steps.
		delayTime = delayFactor * text.Length;
		textToDisplay = text;
		isDisplaying = true;
		
		if(audio){
			audio.Play();
		}
	}
	
	private void FixedUpdate(){
		if(!isPaused){
			if(isDisplaying){
				counter ++;
				if(counter > delayTime){
					isDisplaying = false;
					counter = 0;
				}
			}
			
			if(multi_texts != null){
				if(multi_text_counter >= multi_texts.Length){
					multi_texts = null;
					multi_text_counter = 0;
					return;
				}
				
				// Each line opens only after the previous one has timed out. multi_textures is
				// indexed the same way, so it needs at least as many entries as the text lines.
				if(!isDisplaying){
					showText(multi_texts[multi_text_counter]);
					if(isEnabledTextures){
						textureToDisplay = multi_textures[multi_text_counter];
					}
					multi_text_counter ++;
				}
			}
		}else{
			// On resume nothing is displaying, so the queue goes on to the next line rather than
			// replaying the one that was cut short.
			isDisplaying = false;
		}
	}
	
	private void OnGUI () {
		if(isDisplaying){
			Rect rect = new Rect(
				Screen.width * viewPort.x,
				Screen.height * viewPort.y,
				Screen.width * viewPort.width,
				Screen.height * viewPort.height
			);

			Utils.DrawOutline(rect,textToDisplay,guiStyle,Color.black,Color.yellow);
			
			if(isEnabledTextures && multi_textures!=null && textureToDisplay!=null){
				// This is drawn after the text, so it covers the whole screen on top of it.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),textureToDisplay);
			}
		}
	}
}
