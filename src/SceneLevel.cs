/*
 * Drives the level screen. At start it copies the sound setting from the shared SceneController
 * into sound, and each frame it scrolls this object's texture along a curve on randomly chosen
 * axes, the same way Background does, and quits the application on Escape.
 */
using UnityEngine;

public class SceneLevel : MonoBehaviour {
	
	public Sound sound;
	
	// Use this for initialization
	void Start () 
	{
		// Without a SceneController instance the sound object keeps its own state.
		if(SceneController.Instance != null)
		{
			sound.SetState(SceneController.Instance.SoundEnable);
		}
	}
	
	public AnimationCurve curveMove;
	public float speed = 0.01f;
	private float dt;
	
	private bool moveX;
	private bool moveY;
	
	private float mX;
	private float mY;
	
	
	// Update is called once per frame
	void Update () 
	{
	
		dt += Time.deltaTime * speed;
		
		if(dt > 1.0f)
		{
			dt = 0;
			
			int res = Random.Range(0,4);
			
			switch(res)
			{
			case 0:
				moveX = true;
				moveY = true;
				break;
			case 1:
				moveX = false;
				moveY = true;
				break;
			case 2:
				moveX = true;
				moveY = false;
				break;
			case 3:
				moveX = false;
				moveY = false;
				break;
			}
			
		}
		
		float val = curveMove.Evaluate(dt);
		
		if(moveX)
		{
			mX = val;
		}
		else
		{
			mX = 0;
		}
		
		if(moveY)
		{
			mY = val;
		}
		else
		{
			mY = 0;
		}
		
		
		renderer.material.mainTextureOffset = new Vector2(mX, mY);
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
