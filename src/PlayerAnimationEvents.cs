using UnityEngine;

public class PlayerAnimationEvents : MonoBehaviour
{
    public bool zooming;
}
