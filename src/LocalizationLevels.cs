/*
 * Localizes the four difficulty labels of the level screen at start. For language code 1 each
 * label gets the Russian font and its material, then every label's text comes from the SceneLevels
 * group.
 */
using UnityEngine;

public class LocalizationLevels : MonoBehaviour {

	public TextMesh beginner;
	public TextMesh medium;
	public TextMesh hard;
	public TextMesh extreme;
	
	public Font font_rus;
	public Font font_eng;
	public Font font_fre;
	
	// Use this for initialization
	void Start () {
	
		// Font and renderer material change together so the glyph texture matches the font; other
		// languages keep the scene's fonts.
		if(mLocalization.getLanguage() == 1)
		{
			beginner.font = font_rus;
			beginner.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
			medium.font = font_rus;
			medium.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
			hard.font = font_rus;
			hard.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		
			extreme.font = font_rus;
			extreme.GetComponentInChildren<MeshRenderer>().material = font_rus.material;
		}
		
		beginner.text = mLocalization.getString("beginner", "SceneLevels");	
		medium.text = mLocalization.getString("medium", "SceneLevels");
		hard.text = mLocalization.getString("hard", "SceneLevels");
		extreme.text = mLocalization.getString("extreme", "SceneLevels");
		}
}
