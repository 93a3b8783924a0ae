/*
 * A hit zone on a PolyPerson that takes its own damage and also forwards that damage to the root
 * PolyPerson. Head hits count double, and when the head's own health runs out the person's mesh is
 * swapped for a headless one.
 */
using UnityEngine;

public class BodyPartController : Targetable
{
    PolyPerson polyPerson;
    [SerializeField]
    Mesh meshNoHead;

    void Start()
    {
        polyPerson = transform.root.GetComponent<PolyPerson>();
        // Health is copied once at Start, so later changes to the person's health do not reach
        // existing parts.
        int personHealth = polyPerson.GetComponent<Targetable>().health;
        if(gameObject.tag == "MainBody")
        {
            health = personHealth;
        }
        else if (gameObject.tag == "Head")
        {
            if (polyPerson.GetComponent<PolyCitizen>())
            {
                health = personHealth;
            }
            else
            {
                // For example, a non-citizen with 100 health gets a 50-health head, while parts
                // with other tags keep their inherited health.
                health = (int)(personHealth * 0.5f);
            }
     
        }
    }

    public override void dealDamage(int amount)
    {
        if(gameObject.tag == "Head")
        {
            // The doubled amount is also what gets forwarded, so a 10-point head hit takes 20 from
            // both the head and the person.
            amount *= 2;
        }
        health -= amount;
        if (polyPerson)
         {
             polyPerson.dealDamage(amount); 
             if(isDead())
             {
                 if(gameObject.tag == "Head")
                 {
                     polyPerson.transform.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = meshNoHead;
                 }
             }
         }
    }
}
