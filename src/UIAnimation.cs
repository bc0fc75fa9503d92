/*
 * Static fade helpers for UI objects. Each picks the first of Image, RawImage or Text found on the
 * object and cross-fades its alpha over AnimationDuraion seconds, or 3 seconds less for Text, in
 * scaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UIAnimation {

    /// <summary>
    /// Shared by every fade; with the default of 4, Text fades take 1 second.
    /// </summary>
    public static float AnimationDuraion = 4f;
	public static void Fadeout(GameObject game_Object)
	{
		if (game_Object.GetComponent<Image>() != null)
		{
			game_Object.GetComponent<Image>().CrossFadeAlpha(0, AnimationDuraion , false);
		}
		else if (game_Object.GetComponent<RawImage>() != null)
		{
			game_Object.GetComponent<RawImage>().CrossFadeAlpha(0, AnimationDuraion , false);
		}
		else if (game_Object.GetComponent<Text>() != null)
		{
			game_Object.GetComponent<Text>().CrossFadeAlpha(0, AnimationDuraion - 3 , false);
		}
		else
		{
			// A missing component is only logged; nothing is thrown.
			Trace("Error No (Text||RawImage||Image ) component found on this game object");
		}
	}
	public static void FadeIn( GameObject game_Object)
	{
		if (game_Object.GetComponent<Image>() != null)
		{
			// Alpha is set to 0 first so the fade starts from fully transparent.
			game_Object.GetComponent<Image>().canvasRenderer.SetAlpha(0);
			game_Object.GetComponent<Image>().CrossFadeAlpha(1, AnimationDuraion , false);
		}
		else if (game_Object.GetComponent<RawImage>() != null)
		{
			game_Object.GetComponent<RawImage>().canvasRenderer.SetAlpha(0);
			game_Object.GetComponent<RawImage>().CrossFadeAlpha(1, AnimationDuraion , false);
		}
		else if (game_Object.GetComponent<Text>() != null)
		{
			game_Object.GetComponent<Text>().canvasRenderer.SetAlpha(0);
			game_Object.GetComponent<Text>().CrossFadeAlpha(1, AnimationDuraion - 3 , false);
		}
		else
		{
			Trace("Error No (Text||RawImage||Image) component found on this game object");
		}
	}
	static void Trace(string txt)
	{
		Debug.Log(txt);
	}

}
