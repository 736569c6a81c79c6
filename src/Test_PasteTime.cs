/*
 * Shows the whole seconds since start in this GUIText, counting up by one each second from a first
 * tick one second in.
 */
using UnityEngine;

public class Test_PasteTime : MonoBehaviour {

    GUIText text;
    int CurrentSecond;

    void Start () {
        text = GetComponent<GUIText>();
        text.text = "0";
        CurrentSecond = 0;
        InvokeRepeating("SetSecond",1.0f,1.0f);
    }

    void SetSecond() {
        CurrentSecond++;
        text.text = CurrentSecond.ToString();
    }
}
