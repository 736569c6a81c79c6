using UnityEngine;

public class GameObjectsCount : MonoBehaviour
{
    GUIText text;
    // Use this for initialization
    void Start()
    {
        text = this.GetComponent<GUIText>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scans the scene for every GameObject each frame; debug display only.
        text.text = FindSceneObjectsOfType(typeof(GameObject)).Length.ToString();
    }
}
