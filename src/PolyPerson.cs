using UnityEngine;

public class PolyPerson : Targetable
{
    public RectTransform miniMapDot;

    protected virtual void Start()
    {
        MiniMapController.instantiateMiniMapDot(this);
    }

    public void assignMiniMapDot(RectTransform dot)
    {
        miniMapDot = dot;
    }

    public override void dealDamage(int amount)
    {
        base.dealDamage(amount);
        // The dead stay in the lists; only the first death takes the dot off the mini map.
        if (isDead() && !previouslyDied)
        {
            previouslyDied = true;
            MiniMapController.destroyMiniMapDot(miniMapDot);
        }
    }
}
