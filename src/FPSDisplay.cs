/*
 * Shows a smoothed frame time and frame rate as white text in the top-left corner, with the font
 * sized to the screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {


	float deltaTime = 0.0f;
	
	void OnEnable()
	{
	
	}
	
	void Update()
	{
			// Moves the average a tenth of the way toward each frame's time. For example, an
			// average of 0.020 and a 0.030 frame give 0.021.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
	       int w = Screen.width, h = Screen.height;
	
	        GUIStyle style = new GUIStyle();
	
	        Rect rect = new Rect(0, 0, w, h * 2 / 100);
			
	        style.alignment = TextAnchor.UpperLeft;
	        style.fontSize = h * 4 / 100;
	        style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			
			float milli = (deltaTime * 1000.0f);
			
			float fps = 1.0f / deltaTime;
			
	        string text = string.Format("{0:0.0} ms ({1:0.} fps)", milli, fps);
	        GUI.Label(rect, text, style);
	}
}
