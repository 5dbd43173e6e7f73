using UnityEngine;

/// <summary>
/// Owns the reflection texture that the reflection camera renders into.
/// </summary>
public class MirrorReflection : MonoBehaviour 
{
	public static RenderTexture m_ReflectionTexture;

	// Use this for initialization
	void Start () 
	{
		m_ReflectionTexture = new RenderTexture(256, 256, 16);
	}
}
