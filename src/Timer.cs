/*
 * Counts down from the time given to SetTime once StartTimer runs, showing minutes and seconds in
 * text each frame. When time goes below zero it stops at 0 and calls GameController's onGameOver.
 * Below 15 seconds it starts, once, a coroutine that fades the text to WarningColor and then
 * pulses this object's scale.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {
	
	public TextMesh text;
	private float curTime;
	private bool isStart;
	
	private bool WarningState;
	public AnimationCurve WarningCurve;
	public Color WarningColor;
	private bool WarningEnable = true;
	private float ColorSpeed = 5.0f;
	private float CurveSpeed = 1.0f;
	
	public void SetTime(float time)
	{
		curTime = time;
	}
	
	public void StartTimer()
	{
		isStart = true;
	}
	
	public void StopTimer()
	{
		isStart = false;
	}
	
	void DrawTime()
	{
		System.TimeSpan span = System.TimeSpan.FromSeconds(curTime);
		
		// Hours are passed but not shown, so 75 seconds displays as 01:15.
		text.text =  string.Format("{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
	}
	
	void Update () 
	{
		if(isStart)
		{
			DrawTime ();
			curTime -= Time.deltaTime;
			if(curTime < 0)
			{
				curTime = 0;
				isStart = false;
				
				GameController.Instance.onGameOver();
				
				WarningEnable = false;
			}
			
			if(curTime < 15 && !WarningState)
			{
				WarningState = true;
				StartCoroutine(coWarning());
			}
			
		}
		
	}
	
	IEnumerator coWarning()
	{
		float dt = 0;
		Color fromColor = text.color;
		while(dt < 1.0f)
		{
			text.color = Color.Lerp(fromColor, WarningColor, dt);
			
			dt += Time.deltaTime * ColorSpeed;
			
			yield return 0;
		}
		
		// The pulse repeats until time runs out and WarningEnable turns false.
		while(WarningEnable)
		{
		
			dt = 0;
			while(dt < 1.0f)
			{
				transform.localScale = new Vector3(WarningCurve.Evaluate(dt), WarningCurve.Evaluate(dt), 1);
			
				dt += Time.deltaTime * CurveSpeed;
			
				yield return 0;
			}
			
		}
	}
}
