using UnityEngine;

public class Targetable : MonoBehaviour
{
    public int health;
    protected bool previouslyDied;

    public virtual void dealDamage(int amount)
    {
        health -= amount;
    }

    public bool isDead()
    {
        return health <= 0;
    }
}
