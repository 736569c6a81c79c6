using UnityEngine;

public class Color_3DText : MonoBehaviour {
    public Color FontColor;
	// Use this for initialization
	void Start () {
        TextMesh tm = GetComponent<TextMesh>();
        // Sets the color on the font's shared material, so other TextMeshes using the same font
        // also change.
        tm.font.material.color = FontColor;
        
	}
}
