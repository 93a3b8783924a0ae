/*
 * A placeable barricade: while being positioned it is tinted green or red by setAbleToPlace, and
 * place() fixes it in the world, turns on its collider and NavMeshObstacle, restores its own color
 * and may register it as an enemy target. Damage only counts once placed, and a lethal hit
 * schedules die(), which spawns a break effect, unregisters it and destroys it. upgrade() spawns a
 * turret as a child that links back to it, and the upgraded flag is set there and cleared by
 * downGrade().
 */
using UnityEngine;

public class Barricade : Targetable
{
    public bool ableToPlace;
    bool placed;
    bool upgraded;
    UnityEngine.AI.NavMeshObstacle obstacle;
    Collider col;
    [SerializeField]
    Material material;
    Color abilityColor;
    Color savedColor;
    AudioSource source;
    GameObject turret;
    // Use this for initialization
    void Start()
    {
        turret = (GameObject) Resources.Load("Prefabs/Turret");
        obstacle = GetComponent<UnityEngine.AI.NavMeshObstacle>();
        col = transform.GetComponent<Collider>();
        material = GetComponent<MeshRenderer>().material;
        source = GetComponent<AudioSource>();
        // The color is saved before any green or red tint is applied, so place() can bring back
        // the real color.
        savedColor = material.color;
        health = (int)Stats.barricade.health;
        GetComponentInChildren<PurchasableUpgrade>().setBarricade(this);
    }

    public void setAbleToPlace(bool ability)
    {
        // If no material exists yet, for example when this is called before Start, the call is
        // ignored and ableToPlace keeps its old value.
        if (!material)
            return;
        ableToPlace = ability;
        abilityColor = ableToPlace ? Color.green : Color.red;
        material.color = abilityColor;
    }

    public bool getPlaced()
    {
        return placed;
    }

    public void place()
    {
        placed = true;
        // Unparenting leaves the barricade at its world position so it stops following whatever
        // carried it during placement.
        transform.parent = null;
        col.enabled = true;
        obstacle.enabled = true;
        material.color = savedColor;
        playSound((AudioClip)Resources.Load("Sounds/BarricadePlaceSound"));
        GameController.addToTrash(gameObject);
        // Only barricades placed below a height of 2 become enemy targets; higher ones are never
        // attacked.
        if (transform.position.y < 2f)
        {
            GameController.addToEnemyTargets(this);      
        }
    }

    public override void dealDamage(int amount)
    {
        // A preview that has not been placed cannot lose health.
        if (!placed)
            return;
        health -= amount;
        if (isDead() && !previouslyDied)
        {
            // die is called by name through Invoke after 0.01 seconds, so renaming die would
            // silently break this.
            Invoke("die", .01f);
        }
    }

    private void playSound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }

    public void upgrade()
    {
        upgraded = true;
        playSound((AudioClip)Resources.Load("Sounds/BarricadePlaceSound"));
        // The turret spawns 0.1 units below the barricade and is parented to it, so it moves and
        // is destroyed along with it.
        GameObject newTurret = Instantiate(turret, transform.position + Vector3.down / 10, transform.rotation) as GameObject;
        newTurret.transform.parent = transform;
        newTurret.GetComponent<TurretController>().setBarricade(this);
    }

    public void downGrade()
    {
        upgraded = false;
    }

    public bool checkUpgraded()
    {
        return upgraded;
    }

    void die()
    {
        Instantiate((GameObject) Resources.Load("Prefabs/BarricadeBreak"), transform.position, Quaternion.identity);
        GameController.removeFromEnemyTargets(this);
        Destroy(gameObject);
        Destroy(this);
    }

    
}
