// The engine's part that the example and the tests share: objects built from a name, tag and
// components (scenes are not written), the two objects every scene has, and taps on the screen.
using System;
using UnityEngine;

public static class Host
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = position;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The camera (which also reads touches) and the sound object; a level's camera follows the player.</summary>
    public static GameObject Common(bool level = false)
    {
        GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera", typeof(Camera), typeof(tk2dCamera), typeof(MobileMouseMap));
        cam.GetComponent<Camera>().orthographicSize = 20;
        if (level) cam.AddComponent<CameraMovement>();
        Obj("Sound", null, Vector3.zero, Tag.SOUND, typeof(AudioSource), typeof(Sound));
        return cam;
    }

    /// <summary>One frame with a touch that ends on the given world point, in the screen pixels the device reports.</summary>
    public static void Tap(Vector3 world)
    {
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        float aspect = (float)Screen.width / Screen.height;
        float x = ((world.x - c.x) / (cam.orthographicSize * aspect) + 1f) / 2f * Screen.width;
        float y = ((world.y - c.y) / cam.orthographicSize + 1f) / 2f * Screen.height;
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } };
        Engine.Step();
        Input.touches = new Touch[0];
    }
}
