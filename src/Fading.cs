/*
 * Draws a full-screen texture over the GUI. Its alpha starts opaque and changes by fadespeed per
 * second in the direction set by BeginFade, and after each level load it fades out.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
	public Texture2D FadeoutTexture;
	
	public float fadespeed = 0.8f;
	private int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDirection = -1;
	
	private bool Fade;
	
	public enum ScreenType
	{
		menu,
		play,
	}
	
	public ScreenType _Screen;
		
	void Awake()
	{
		
	}
	
	void OnGUI()
	{
			if(FadeoutTexture != null)
			{
				alpha += fadeDirection * fadespeed * Time.deltaTime;
				
				// Alpha is clamped to 0..1, so at the default 0.8 a full fade takes 1.25 seconds.
				alpha = Mathf.Clamp01(alpha);
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.depth = drawDepth;
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), FadeoutTexture);
			}
	}
	
	public float BeginFade (int direction)
	{
		fadeDirection = direction;
	    return (fadespeed);
	}
	
	void OnLevelWasLoaded()
	{	
		BeginFade (-1);
  	}
}
