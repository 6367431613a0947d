/*
 * Scrolls the texture of this object's material along a curve. A phase advances from 0 to 1 at
 * speed per second, and each time it passes 1 it restarts at 0 and picks at random which of the
 * two axes follow the curve.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	
	public AnimationCurve curveMove;
	public float speed = 0.01f;
	private float dt;
	
	private bool moveX;
	private bool moveY;
	
	private float mX;
	private float mY;
	
	void Update () {
		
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
	}
}
