using UnityEngine;

public class SelfDestructor : MonoBehaviour
{
    public void selfDestruct()
    {
        Destroy(gameObject);
    }
}
