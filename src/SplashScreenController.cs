/*
 * Scales the logo to the screen height, fades a covering image from its start colour to clear,
 * holds, fades back, then loads the target scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreenController : MonoBehaviour {

	public static float UIScaleFactor;
	[SerializeField] private Image blanket;
	[SerializeField] private Image logo;
	private float fixedHeight = 552f;

	[SerializeField] private string targetScene = "MainScreen";
	[SerializeField] private Color initialColor;
	private const float DURATION = .5f;
	private const float HOLD_SPLASH_IMAGE_TIME = 1.5f;
	private bool fadeOut;

	void Awake() {
		// A screen 1104 pixels tall gives a factor of 2.
		UIScaleFactor = Screen.height/fixedHeight;
		logo.transform.localScale = Vector3.one * UIScaleFactor;
	}

	void Start () {
		blanket.color = initialColor;
		StartCoroutine (fadeToColor (Color.clear));
	}

	IEnumerator fadeToColor(Color endColor) {
		float t = 0f;
		Color currentColor = blanket.color;

		// t grows by deltaTime/0.5, so the Lerp reaches endColor after 0.5 s and, since Lerp
		// clamps, holds it until t reaches 1.5 about 0.25 s later.
		while (t < HOLD_SPLASH_IMAGE_TIME)
		{
			blanket.color = Color.Lerp(currentColor, endColor, t);
			t += Time.deltaTime/DURATION;
			yield return null;
		}
		yield return new WaitForSeconds (HOLD_SPLASH_IMAGE_TIME);

		if (!fadeOut) {
			// The second run yields inside its loop before returning here, so fadeOut is already
			// true when that run reaches this check, and it loads the scene.
			StartCoroutine (fadeToColor (initialColor));
			fadeOut = true;
		} else {
			SceneManager.LoadScene (targetScene);
		}
	}
}
