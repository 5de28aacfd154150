using UnityEngine;

// Base of platforms the player can land on (springs).
public class Platform : MonoBehaviour
{
}
