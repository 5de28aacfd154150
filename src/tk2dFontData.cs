using System;
using UnityEngine;

/// <summary>
/// Font character data
/// </summary>
[System.Serializable]
public class tk2dFontChar {
	/// <summary>
	/// Position 0\n
	/// </summary>
	public Vector3 p0;
	/// <summary>
	/// Position 1\n
	/// </summary>
	public Vector3 p1;
	/// <summary>
	/// UV 0\n
	/// </summary>
	public Vector3 uv0;
	/// <summary>
	/// UV 1\n
	/// </summary>
	public Vector3 uv1;
	/// <summary>
	/// Whether or not the visual character is flipped.
	/// </summary>
	public bool flipped;
	/// <summary>
	/// Unity stores this field in saved font assets, so renaming it or changing its type drops the
	/// data already saved.
	/// </summary>
	public Vector2[] gradientUv;
	/// <summary>
	/// Position advance.
	/// </summary>
    public float advance;
    public int channel;
}

/// <summary>
/// Font kerning
/// </summary>
[System.Serializable]
public class tk2dFontKerning {
	/// <summary>
	/// From character id.
	/// </summary>
	public int c0;
	/// <summary>
	/// To character id.
	/// </summary>
	public int c1;
	/// <summary>
	/// Additional kerning amount
	/// </summary>
	public float amount;
}
