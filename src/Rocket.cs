/*
 * An explosive projectile whose velocity is set every frame to a fixed speed along the direction
 * given to setForceDir. On its first trigger contact with anything other than the player or a
 * Border, it self-destructs, spawns an explosion and deals area damage to two target lists.
 */
using UnityEngine;

public class Rocket : SelfDestructor {
	float range;
	int damage;
	bool exploded;
	const float MAX_DIST_TO_KILL_PLAYER = 2f;

	Rigidbody rb;
	float gravityForce = 50f;
	float velocity = 40f;
	Vector3 velocityDir = Vector3.zero;
	
	void Start () {
		rb = gameObject.GetComponent<Rigidbody>();
		damage = (int)Stats.Bazooka.damage;
		range = (int)Stats.Bazooka.range;
	}
	
	void Update () {
		rb.AddForce (Vector3.down * gravityForce);
		// Because velocity is reassigned each frame, speed is 40 times the magnitude of
		// velocityDir. A unit direction gives 40 units per second, and the zero default gives no
		// velocity.
		rb.velocity = velocityDir * velocity;
	}

	public void setForceDir(Vector3 target){
		velocityDir = target;
	}

	void OnTriggerEnter(Collider col){
		// Make sure the thing we are hitting is not the player AND we have not already exploded
		if ((col.GetComponent<PlayerController>() == null) && !exploded && col.tag != "Border") {
			// The flag makes later trigger contacts do nothing, so the damage is applied only
			// once.
			exploded = true;
			SendMessage ("selfDestruct");

			// Instantiate explosion effect
			Instantiate ((GameObject)Resources.Load("Prefabs/Explosion"), transform.position, Quaternion.identity);

			// Deal damage to any target in AOE
			foreach(Targetable target in GameController.enemyTargets){
				float distance = Vector3.Distance(transform.position, target.transform.position);
				if(distance < range){
					// The player is dazed anywhere within range but only damaged within 2 units.
					// For example, at 3 units with range 5 the player is dazed but unhurt.
					if(target is PlayerController){
						target.GetComponent<FirstPersonController>().dazePlayer(true);
						if(distance < MAX_DIST_TO_KILL_PLAYER){
							target.dealDamage(damage);
						}
					}
					else{
						target.dealDamage(damage);
					}
				}
			}

			foreach (PolyEnemy enemy in GameController.enemies) {
				float distance = Vector3.Distance(transform.position, enemy.transform.position);
				if(distance < range){
					enemy.dealDamage(damage);
				}
			}
		}
	}
}
