/*
 * Inverts backface culling while this camera renders and restores it afterwards and on destroy; it
 * also targets MirrorReflection's reflection texture.
 */
using UnityEngine;

public class ReflectionCameraControl : MonoBehaviour {

	void OnPreRender() {
        GL.SetRevertBackfacing(true);
    }

    void OnPostRender() {
        GetComponent<Camera>().targetTexture = MirrorReflection.m_ReflectionTexture;
        GL.SetRevertBackfacing(false);
    }

    void OnDestroy() {
        GL.SetRevertBackfacing(false);
    }
}
