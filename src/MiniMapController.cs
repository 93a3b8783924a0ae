/*
 * Places and moves minimap dots. Awake stores the minimap rect and the generic dot prefab in
 * static fields, then gives each Purchasable a dot. Update moves the citizen, enemy and player
 * dots every frame. The static helpers create, destroy and position dots, and they depend on Awake
 * having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniMapController : MonoBehaviour {
	private static RectTransform miniMap;
	private static GameObject miniMapDotPrefab;

	void Awake() {
		miniMap = GameObject.Find("Canvas/GameRuntimeUI/MiniMap").GetComponent<RectTransform>();
		miniMapDotPrefab = (GameObject)Resources.Load("Prefabs/Dots/GenericDot");
		// Add assigning mini map dots to purchasables
		Purchasable[] purchasables = GameObject.FindObjectsOfType<Purchasable>();
		for (int i = 0; i < purchasables.Length; i++) {
			// The prefab loaded is Prefabs/Dots/ plus the object's name plus "Dot", so each
			// purchasable's name must match a prefab.
			instantiatePurchasableDot(purchasables[i].name, purchasables[i]);
		}
	}

	void Update () {
		foreach (PolyCitizen c in GameController.citizens) {
			if (c.miniMapDot) {
				setMiniMapDotPosition(c.miniMapDot, c.transform.position);
			}
		}
		foreach (PolyEnemy e in GameController.enemies) {
			if (e.miniMapDot) {
				setMiniMapDotPosition(e.miniMapDot, e.transform.position);
			}
		}
		if (GameController.player.miniMapDot) {
			setMiniMapDotPosition(GameController.player.miniMapDot, GameController.player.transform.position);
			GameController.player.miniMapDot.transform.rotation = Quaternion.Euler(0, 0, -GameController.player.getYRot());
		}
	}

    public static void instantiatePurchasableDot(string type, Purchasable p) {
		RectTransform rt = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/Dots/" + type + "Dot"), Vector3.zero, Quaternion.identity, miniMap.transform).GetComponent<RectTransform>();
		p.assignMiniMapDot(rt);
		setMiniMapDotPosition(rt, p.transform.position);
	}

	public static void instantiateMiniMapDot(PolyPerson p) {
		// The player gets its own prefab, and every other person uses the generic dot loaded in
		// Awake.
		if(p.GetComponent<PlayerController>()) {
			GameObject g = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/Dots/PlayerMiniMapDot"), Vector3.zero, Quaternion.identity, miniMap.transform);
			p.assignMiniMapDot(g.GetComponent<RectTransform>());
		} else {
			GameObject g = UnityEngine.Object.Instantiate(miniMapDotPrefab, Vector3.zero, Quaternion.identity, miniMap.transform);
			p.assignMiniMapDot(g.GetComponent<RectTransform>());
		}
	}

	public static void destroyMiniMapDot(RectTransform dot) {
		if (dot) {
			UnityEngine.Object.Destroy(dot.gameObject);
		}
	}

	/// <summary>
	/// Maps world x and z to minimap local position by offsetting by (50, -48.8) and doubling. For
	/// example, world (0, y, 10) gives (100, -77.6). Height is ignored.
	/// </summary>
	public static void setMiniMapDotPosition(RectTransform dotTransform, Vector3 pos) {
		dotTransform.localPosition = new Vector2(pos.x + 50, pos.z - 48.8f) * 2;
	}
}
