using UnityEngine;

public class Bullet : MonoBehaviour
{
    private LineRenderer lr;
    private Color color;
    float decayRate = .05f;
    // Use this for initialization
    void Start()
    {
        lr = GetComponent<LineRenderer>();
        color = lr.startColor;
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha drops 0.05 per frame, so a tracer starting at full alpha lasts 20 frames.
        color.a -= decayRate;
        lr.startColor = color;
        lr.endColor = color;
        if (color.a <= 0)
        {
            Destroy(gameObject);
            Destroy(this);
        }

    }
}
