using UnityEngine;

public class Item : MonoBehaviour
{
    public int cost;
}
