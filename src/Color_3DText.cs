using UnityEngine;

public class Color_3DText : MonoBehaviour {
    public Color FontColor;
	// Use this for initialization
	void Start () {
        TextMesh tm = GetComponent<TextMesh>();
        // Sets the color on this text's own copy of the material, so other TextMeshes using the
        // same font keep theirs.
        tm.renderer.material.color = FontColor;
        
	}
}
