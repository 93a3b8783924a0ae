/*
 * Turns a rag doll into a one-shot bomb when it touches a PolyHuman, terrain or a barricade. It
 * spawns sound and blood effects, infects living humans within 6 units with the runner color,
 * deals 100 damage to other nearby enemy targets, and then destroys the rag doll.
 */
using UnityEngine;

public class CitizenRagDollTriggerChecker : MonoBehaviour
{
    float toxicity = .85f;
    int damage = 100;
    bool exploded;
    private AudioSource source;
    public CitizenRagDollController ragDollController;
    
    const int EXPLODE_RANGE = 6;

    void OnTriggerEnter(Collider col)
    {
        if (!exploded && (col.transform.root.GetComponent<PolyHuman>() || col.tag == "Terrain" || col.tag == "Barricade"))
        {
            blowUp();
        }
    }

    private void blowUp()
    {
        // Setting the flag first means any later trigger contacts do not cause a second explosion.
        exploded = true;
        Instantiate((GameObject)Resources.Load("Prefabs/RagdollSoundObject"), transform.position, Quaternion.identity);
        Instantiate((GameObject)Resources.Load("Prefabs/RagDollBlood"), transform.position, Quaternion.identity);
        foreach (Targetable enemy in GameController.enemyTargets)
        {
            if (Vector3.Distance(transform.position, enemy.transform.position) < EXPLODE_RANGE)
            {
                PolyHuman human = enemy.GetComponent<PolyHuman>();
                // Dead humans and targets without a PolyHuman take flat damage instead of being
                // infected.
                if (human && !human.isDead())
                {
                    human.infect(toxicity, "PolyRunner", ragDollController.runnerColor);
                }
                else
                {
                    enemy.dealDamage(damage);
                }
            }
        }
        // This destroys the whole rag doll through its controller, not just this trigger object.
        Destroy(ragDollController.gameObject);
        Destroy(this);
    }

   
}
