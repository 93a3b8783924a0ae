/*
 * Receives animator events and forwards them, either to play the enemy sound clip or to call
 * attack on the PolyEnemy on the same object.
 */
using UnityEngine;

public class EnemyAnimationEvents : MonoBehaviour
{

    public Animator animator;
    PolyEnemy polyEnemy;
	// Use this for initialization
	void Start ()
	{
	    polyEnemy = GetComponent<PolyEnemy>();
	    audioSource = GetComponent<AudioSource>();
	}
	
	AudioSource audioSource;
	public void playSound()
	{
	    audioSource.PlayOneShot((AudioClip) Resources.Load("Sounds/EnemySound0"));
	}
    public void attack()
	{
        polyEnemy.attack();
	}

 
}
