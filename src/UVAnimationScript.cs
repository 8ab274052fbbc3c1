/*
 * Plays a sprite-sheet animation: it scales the texture to one cell, then every scrollSpeed
 * seconds steps the offset one cell along, moving to the next row and wrapping back to the start.
 */
using UnityEngine;

public class UVAnimationScript : MonoBehaviour {
	
	public float scrollSpeed= 5.0f;
	float time;
	float offsetX;
	float offsetY;
	
	public int countX = 4;
	public int countY = 4;
	
	Vector2 singleTexSize;
	
	// Use this for initialization
	void Start () {
		singleTexSize = new Vector2(1f/countX,1f/countY);
		renderer.material.mainTextureScale = singleTexSize;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - time >scrollSpeed)
		{
			time = Time.time;
			offsetX += 1.0f/countX;
			
			// With countX 4, offsetX goes 0, 0.25, 0.5, 0.75. The next step reaches 1.0, which
			// exceeds 0.75, so it resets.
			if(offsetX > 1.0f-1.0f/countX)
			{
				offsetX = 0;
				offsetY += 1.0f/countY;
			}
			
			if(offsetY > 1.0f-1.0f/countY)
			{
				offsetX = 0;
				offsetY = 0;
			}
			renderer.material.SetTextureOffset("_MainTex",new Vector2(offsetX,offsetY));
		}
	}
}
