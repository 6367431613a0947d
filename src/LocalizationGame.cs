/*
 * Fills the game scene's on-screen labels with localized text when the scene starts. Start first
 * asks mLocalization for the current language and, for code 1, swaps every label to the Russian
 * font. Only then does it set each label's text from the SceneGame group, so the new glyphs render
 * with a matching font.
 */
using UnityEngine;

public class LocalizationGame : MonoBehaviour {

	public TextMesh HighScore;
	public TextMesh TimeText;
	public TextMesh Score;
	
	public TextMesh TabToStart;
	
	public TextMesh WellDane;
	public TextMesh OutOfTime;
	public TextMesh Restart;
	public TextMesh Exit;
	public TextMesh egNext;
	public TextMesh egExit;
	
	public TextMesh ContinueWind;
	public TextMesh RestartWind;
	public TextMesh ExitWind;

	public Font font_rus;
	public Font font_eng;
	public Font font_fre;

	/// <summary>
	/// Each label gets both the font and its renderer's material, because a TextMesh draws with the
	/// material on its MeshRenderer and changing only the font would leave the old font's glyph
	/// texture in use.
	/// </summary>
	void SetRussianFont()
	{
		HighScore.font = font_rus;
		HighScore.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		TimeText.font = font_rus;
		TimeText.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		Score.font = font_rus;
		Score.GetComponentInChildren<MeshRenderer>().material = font_rus.material;

		Score.font = font_rus;
		Score.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		

		TabToStart.font = font_rus;
		TabToStart.GetComponentInChildren<MeshRenderer>().material = font_rus.material;

		
		WellDane.font = font_rus;
		WellDane.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		OutOfTime.font = font_rus;
		OutOfTime.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		Restart.font = font_rus;
		Restart.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		Exit.font = font_rus;
		Exit.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		egNext.font = font_rus;
		egNext.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		egExit.font = font_rus;
		egExit.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		ContinueWind.font = font_rus;
		ContinueWind.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		RestartWind.font = font_rus;
		RestartWind.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
		ExitWind.font = font_rus;
		ExitWind.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
	}

	// Use this for initialization
	void Start () {
		// Any language code other than 1 keeps the fonts assigned in the scene.
		if(mLocalization.getLanguage() == 1)
		{
			SetRussianFont();
		}
		
		// The Exit key feeds Exit, egExit and ExitWind, and the Restart key feeds both Restart and
		// RestartWind, so changing one translation changes every matching label.
		HighScore.text = mLocalization.getString("HighScore", "SceneGame");
		TimeText.text = mLocalization.getString("Time", "SceneGame");
		Score.text = mLocalization.getString("Score", "SceneGame");
		
		TabToStart.text = mLocalization.getString("TabToStart", "SceneGame");
		
		WellDane.text = mLocalization.getString("WellDane", "SceneGame");
		OutOfTime.text = mLocalization.getString("OutOfTime", "SceneGame");
		Restart.text = mLocalization.getString("Restart", "SceneGame");
		Exit.text = mLocalization.getString("Exit", "SceneGame");
		egNext.text = mLocalization.getString("Next", "SceneGame");
		egExit.text = mLocalization.getString("Exit", "SceneGame");
		
		ContinueWind.text = mLocalization.getString("Continue", "SceneGame");
		RestartWind.text = mLocalization.getString("Restart", "SceneGame");
		ExitWind.text = mLocalization.getString("Exit", "SceneGame");
	}
}
