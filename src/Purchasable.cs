using UnityEngine;

public class Purchasable : MonoBehaviour
{
    RectTransform miniMapDot;

    public void assignMiniMapDot(RectTransform dot)
    {
        miniMapDot = dot;
    }
}
