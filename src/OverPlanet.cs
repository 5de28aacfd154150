using UnityEngine;

// Base of objects placed on a planet's surface (collectors, boosters).
public class OverPlanet : MonoBehaviour
{
}
