using UnityEngine;

public class PolyEnemy : PolyPerson
{
    const float ATTACK_RANGE = 2f;

    protected override void Start()
    {
        base.Start();
        GameController.enemies.Add(this);
    }

    /// <summary>
    /// Hits the nearest enemy target within ATTACK_RANGE, if there is one.
    /// </summary>
    public void attack()
    {
        Targetable nearest = null;
        float smallDistance = ATTACK_RANGE;
        foreach (Targetable target in GameController.enemyTargets)
        {
            float distance = Vector3.Distance(target.transform.position, transform.position);
            if (distance < smallDistance)
            {
                nearest = target;
                smallDistance = distance;
            }
        }
        if (nearest)
        {
            nearest.dealDamage((int)Stats.polyPerson.damage);
        }
    }
}
