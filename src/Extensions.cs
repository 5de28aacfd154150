/*
 * Extension methods on Transform, Collision, Collider and Vector3 for depth-first hierarchy
 * search, sprite-based sizing, nearest-planet lookup by scene tag and tag tests. The searches
 * check a node before its children, so the first match in pre-order wins. The sizing methods fall
 * back to lossyScale or a plain uniform scale when no sprite is found, and log only when
 * Config.LOG is set.
 */
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// Checks the node itself, then recurses child by child. Returns null when nothing in the
	/// subtree matches.
	/// </summary>
	public static Transform Search(this Transform target, string name)
	{
		if (target.name == name) return target;
		
		for (int i = 0; i < target.childCount; ++i)
		{
			var result = Search (target.GetChild(i), name);
			if (result != null)
				return result;
		}

		return null;
	}

	public static Transform FindChildWithTag(this Transform target, string tag)
	{
		if (target.tag == tag) return target;
		
		for (int i = 0; i < target.childCount; ++i)
		{
			var result = FindChildWithTag (target.GetChild(i), tag);
			if (result != null)
				return result;
		}

		return null;
	}

	/// <summary>
	/// Returns the full sprite height in world units. extents.y is half the height, so extents 0.5
	/// with lossyScale.y 3 gives 0.5 * 2 * 3 = 3.
	/// </summary>
	public static float GetWorldUnits(this Transform target) {
		Sprite sprite;
		try {
			if (target.GetComponents<SpriteRenderer>().Length > 0)
				sprite = target.GetComponent<SpriteRenderer>().sprite;
			else return target.lossyScale.y;
		} catch {
			if (Config.LOG) Debug.Log("Catch: GetWorldUnits");
			return target.lossyScale.y;
		}
		return sprite.bounds.extents.y * 2 * target.lossyScale.y;
	}

	/// <summary>
	/// Sizes the sprite so its half height is scale times the parent sprite's half height, keeping
	/// z. For example, scale 0.2 with parent extents 2 and own extents 0.5 gives 0.2 * 2 / 0.5 =
	/// 0.8.
	/// </summary>
	public static void SetScale(this Transform target, float scale) 
	{
		Sprite sprite;
		try {
			sprite = target.GetComponent<SpriteRenderer>().sprite;
		} catch {
			target.localScale = new Vector3(scale, scale, scale);
			if (Config.LOG) Debug.Log("Catch: SetScale");
			return;
		}

		// Stays 1 when the parent has no sprite, so scale then applies against a unit size.
		var sizePlanet = 1f;
		try {
			sizePlanet = target.parent.GetComponent<SpriteRenderer>().sprite.bounds.extents.y;
		} catch {
			if (Config.LOG) Debug.Log("Catch: Parent is not a sprite");
		}
		var newScale = scale*sizePlanet / sprite.bounds.extents.y;
		target.localScale = new Vector3(newScale , newScale, target.localScale.z);
	}

	/// <summary>
	/// Needs a parent transform; with no parent, reading parent.gameObject throws.
	/// </summary>
	public static T GetParentScript<T>(this Transform target) where T : Component {
		return (T)target.parent.gameObject.GetComponent(typeof(T));
	}

	public static Vector3 GetClosestPlanetPosition(this Transform target) {
		// GetClosestPlanet returns null when no planet lies within 1000 units, and reading
		// position then throws.
		return GetClosestPlanet(target).position;
	}

	public static Transform GetClosestPlanet(this Transform target) {
		var planets = GameObject.FindGameObjectsWithTag (Tag.PLANET);
		// Planets 1000 or more units away are never chosen.
		float distance = 1000;
		Transform closestPlanet = null;
		foreach (GameObject currentPlanet in planets) 
		{
			float currentDistance = Vector3.Distance (target.position, currentPlanet.transform.position);
			if (currentDistance < distance) 
			{
				closestPlanet = currentPlanet.transform;
				distance = currentDistance;
			}
		}
		return closestPlanet;
	}

	/// <summary>
	/// Picks the planet with the smallest signed x offset among those at or right of target.x +
	/// modificador. Candidates left of that line, with x above -400 and not visible to any camera,
	/// get a KataKroker message instead. For example, with target x 10 and modificador 5, a planet
	/// at x 12 may be messaged while one at x 20 can be returned.
	/// </summary>
	public static Transform GetClosestPlanetXAxis(this Transform target, float modificador) {
		var planets = GameObject.FindGameObjectsWithTag (Tag.PLANET);
		float distance = 1000;
		Transform closestPlanet = null;
		foreach (GameObject currentPlanet in planets) 
		{
			float currentDistance = currentPlanet.transform.position.x - target.position.x;
			// The message is sent inside this test, so a planet behind the line is messaged only
			// if its offset beats the best found so far.
			if (currentDistance < distance)
			{
				if (currentPlanet.transform.position.x < (target.position.x + modificador))
				{
					if (currentPlanet.transform.position.x > -400 && !currentPlanet.GetComponent<Renderer>().isVisible)
						currentPlanet.SendMessage("KataKroker", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					closestPlanet = currentPlanet.transform;
					distance = currentDistance;
				}
			}
		}
		return closestPlanet;
	}

	public static bool HasTag(this Collision collision, string tag) {
		return collision.gameObject.CompareTag(tag);
	}

	/// <summary>
	/// Returns true on the first matching tag; an empty list gives false.
	/// </summary>
	public static bool HasTag(this Collision collision, params string[] tags) {
		for (var i = 0; i < tags.Length; i++)
			if (collision.gameObject.CompareTag(tags[i])) return true;
		return false;
	}

	public static bool HasTag(this Collider other, params string[] tags) {
		for (var i = 0; i < tags.Length; i++)
			if (other.CompareTag(tags[i])) return true;
		return false;
	}

	/// <summary>
	/// Looks only at the direct parent, never at further ancestors.
	/// </summary>
	public static bool HasParentTag(this Transform target, string tag) {
		if (target.parent == null)
			return false;
		if (target.parent.gameObject.CompareTag(tag))
			return true;
		return false;
	}

	public static Vector3 IgnoreZ(this Vector3 vector) {
		return new Vector3(vector.x, vector.y, 0);
	}
}
