using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds the scene's lists of targets and people; Awake starts them afresh for each scene.
/// </summary>
public class GameController : MonoBehaviour
{
    public static List<Targetable> enemyTargets;
    public static List<PolyCitizen> citizens;
    public static List<PolyEnemy> enemies;
    public static List<GameObject> trash;
    public static PlayerController player;
    static Text ammoText;

    void Awake()
    {
        enemyTargets = new List<Targetable>();
        citizens = new List<PolyCitizen>();
        enemies = new List<PolyEnemy>();
        trash = new List<GameObject>();
        ammoText = GameObject.Find("Canvas/GameRuntimeUI/Ammo").GetComponent<Text>();
    }

    public static void addToTrash(GameObject g)
    {
        trash.Add(g);
    }

    public static void addToEnemyTargets(Targetable t)
    {
        enemyTargets.Add(t);
    }

    public static void removeFromEnemyTargets(Targetable t)
    {
        enemyTargets.Remove(t);
    }

    public static void setAmmo(int ammo, int totalAmmo)
    {
        ammoText.text = ammo + " / " + totalAmmo;
    }
}
