/*
 * Drives the main menu through button callbacks: it loads the AtlasCity scene, quits, or opens an
 * external page. On mobile it hides the exit button and moves the AtlasCity button to x 30 at half
 * the screen height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainScreenController : MonoBehaviour {

	private RectTransform atlasCityButton, exitButton;

	void Awake() {
		atlasCityButton = GameObject.Find("Canvas/AtlasCityButton").GetComponent<RectTransform>();
		exitButton = GameObject.Find("Canvas/ExitGame").GetComponent<RectTransform>();
	}

	// Use this for initialization
	void Start()
	{
		if(Application.isMobilePlatform) {
			exitButton.gameObject.SetActive(false);
			atlasCityButton.position = new Vector3(30, Screen.height/2, 0);
		}
		foreach(RectTransform r in GameObject.Find("Canvas").GetComponentsInChildren<RectTransform>()) {
		}
	}

	/// <summary>
	/// The name must match a scene in the build list.
	/// </summary>
	public void loadAtlasCity() {
		SceneManager.LoadScene("AtlasCity");
	}

	public void exitGame() {
		Application.Quit();
	}

	public void loadDonationWebsite() {
		Application.OpenURL("https://donate.example/support");
	}

	public void openShareMenu() {
		Application.OpenURL("https://donate.example/support");
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
