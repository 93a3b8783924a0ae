using UnityEngine;

public class TurretController : MonoBehaviour
{
    Barricade barricade;

    public void setBarricade(Barricade b)
    {
        barricade = b;
    }
}
