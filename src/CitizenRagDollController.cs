/*
 * Controls a citizen rag doll that, on Start, claims the nearest giant that holds no rag doll and
 * calls seekRagDoll on it. Its trigger collider starts disabled and gets a back-reference to this
 * controller. While taken, LateUpdate eases the mesh color toward newColor, which lerpToNewColor
 * flips between the giant and runner colors every second; while untaken, the color eases toward
 * the giant color.
 */
using UnityEngine;

public class CitizenRagDollController : MonoBehaviour
{

    public bool taken;
    private float colorChangeRate = 0.02f;
    public Rigidbody rb;
    public CitizenRagDollTriggerChecker trigger;

    public Color runnerColor;
    Color giantColor;
    Collider col;
    SkinnedMeshRenderer rend;

    void Awake()
    {
        // Both colors are loaded in Awake so they are ready before Start begins the color cycle.
        giantColor = ((Material)Resources.Load("Materials/Giant")).color;
        runnerColor = ((Material)Resources.Load("Materials/Runner")).color;
    }

    // Use this for initialization
    void Start()
    {    
        // This call starts a cycle that reschedules itself with Invoke every second for as long as
        // the object exists.
        lerpToNewColor();
        trigger = GetComponentInChildren<CitizenRagDollTriggerChecker>();
        trigger.GetComponent<Collider>().enabled = false;
        assignGiantRagDolls();
        // The trigger needs this reference in blowUp to read runnerColor and destroy this object.
        trigger.ragDollController = this;
        rb = trigger.GetComponent<Rigidbody>();
        rend = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    public void assignGiantRagDolls()
    {
        PolyGiant[] giants = FindObjectsOfType<PolyGiant>();
        // The taken flag makes a second call do nothing once a giant has been claimed.
        if (!taken)
        {
            float smallDistance = float.PositiveInfinity;
            PolyGiant bestGiant = null;
            foreach (PolyGiant giant in giants)
            {
                // Giants already holding a rag doll are skipped, so each giant gets at most one.
                if (giant.currentRagDoll)
                {
                    continue;
                }       
                float distance = Vector3.Distance(giant.transform.position, transform.position);
                if (distance < smallDistance)
                {
                    bestGiant = giant;
                    smallDistance = distance;
                }
            }
            // If every giant is busy, the rag doll stays untaken and keeps fading toward the giant
            // color.
            if (bestGiant)
            {
                taken = true;
                bestGiant.seekRagDoll(this);
            }
        }
    }

    void LateUpdate()
    {
        if (taken)
        {
            // With a rate of 0.02, each frame covers 2% of the remaining gap; a channel at 0
            // heading to 1 reaches 0.02 after one frame.
            rend.material.color = Color.LerpUnclamped(rend.material.color, newColor, colorChangeRate);
            return;
        }
        rend.material.color = Color.LerpUnclamped(rend.material.color, giantColor, colorChangeRate);
    }

    public void setRigidBodyKinematic(bool activity)
    {
        rb.isKinematic = activity;
    }

    Color newColor;
    private void lerpToNewColor()
    {
        if(newColor == giantColor)
        {
            newColor = runnerColor;
        }
        else
        {
            newColor = giantColor;
        }
        Invoke("lerpToNewColor", 1);
    }
}
