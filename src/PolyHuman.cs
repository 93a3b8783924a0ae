using UnityEngine;

public class PolyHuman : PolyPerson
{
    public bool infected;

    protected override void Start()
    {
        base.Start();
        GameController.addToEnemyTargets(this);
    }

    /// <summary>
    /// Moves the human's colour toward the enemy type's colour by toxicity (0 to 1).
    /// </summary>
    public void infect(float toxicity, string enemyType, Color color)
    {
        infected = true;
        Material material = GetComponentInChildren<SkinnedMeshRenderer>().material;
        material.color = Color.Lerp(material.color, color, toxicity);
    }
}
