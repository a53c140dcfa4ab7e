/*
 * Draws a full-screen rectangle in the plugin's fade colour and moves its alpha between opaque and
 * transparent over about one second of accumulated frame time, then fires a callback once.
 * CreateFadeIn and CreateFadeOut add the component to the main camera's object, set the alpha
 * direction and attach the callback. OnGUI advances the blend and draws through the shared
 * GUIDrawRect texture. A fade-in removes its own component after the callback, while a fade-out
 * leaves the opaque overlay drawing.
 */
using UnityEngine;
using System;

public class FadeScreenManager : MonoBehaviour
{
	public static FadeScreenManager Instance;

	private Color fadeColor;
	private static Texture2D _staticRectTexture;
	private static GUIStyle _staticRectStyle;
	
    private float startAlpha;
    private float endAlpha;
    private float tempAlpha;
	
	public Action doneCallback;
	private bool isDone = false;
	private float lerpTime;
	private FadeEffect fadeType;

	#region Unity interface

	void Awake ()
	{
		Instance = this;
		// Awake runs inside AddComponent, so PluginManager.Instance must already exist before any
		// fade is created.
		fadeColor = PluginManager.Instance.fadeColor;
	}
	
	void OnDestroy ()
	{
		Instance = null;
	}

	public void InitFadeIn ()
	{
		startAlpha = 1;
		endAlpha = 0;
		fadeType = FadeEffect.FadeIn;
	}

	public void InitFadeOut ()
	{
		startAlpha = 0;
		endAlpha = 1;
		fadeType = FadeEffect.FadeOut;
	}

	void OnGUI ()
	{
		lerpTime += Time.deltaTime;
		// Mathf.Lerp clamps its factor to 0..1, so alpha reaches endAlpha once lerpTime totals 1
		// and then stays there.
		tempAlpha = Mathf.Lerp (startAlpha, endAlpha, lerpTime);
		GUIDrawRect (new Rect (0, 0, Screen.width, Screen.height), new Color (fadeColor.r, fadeColor.g, fadeColor.b, tempAlpha));

		switch (fadeType) {
		case FadeEffect.FadeIn:
			// With no callback, isDone is never set and the overlay simply keeps drawing at its
			// end alpha.
			if (!isDone && tempAlpha <= endAlpha && doneCallback != null) {
				isDone = true;
				doneCallback ();
			}

			break;
		case FadeEffect.FadeOut:
			if (!isDone && tempAlpha >= endAlpha && doneCallback != null) {
				isDone = true;
				doneCallback ();
			}

			break;
		default:
			break;
		}
	}

	#endregion

	#region public methods

	public static void GUIDrawRect (Rect position, Color color)
	{
		if (_staticRectTexture == null) {
			_staticRectTexture = new Texture2D (1, 1);
		}

		if (_staticRectStyle == null) {
			_staticRectStyle = new GUIStyle ();
		}

		// One 1x1 texture is recoloured and re-uploaded before every draw instead of being
		// allocated per call.
		_staticRectTexture.SetPixel (0, 0, color);
		_staticRectTexture.Apply ();

		_staticRectStyle.normal.background = _staticRectTexture;

		GUI.Box (position, GUIContent.none, _staticRectStyle);
	}

	public static void CreateFadeIn (Action callback = null)
	{
		FadeScreenManager fsm = Camera.main.gameObject.AddComponent<FadeScreenManager> ();
		fsm.InitFadeIn ();
		fsm.doneCallback = () => {
			if (callback != null) {
				callback();
			}
			Destroy (fsm);
		};
	}

	public static void CreateFadeOut (Action callback = null)
	{
		FadeScreenManager fsm = Camera.main.gameObject.AddComponent<FadeScreenManager> ();
		fsm.InitFadeOut ();
		fsm.doneCallback = callback;
	}

	#endregion
}
