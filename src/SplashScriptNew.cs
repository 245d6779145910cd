using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SplashScriptNew : MonoBehaviour {
    // Use this for initialization
    void Start() {
        // Replaces this scene at once; the name must be in Build Settings.
        Application.LoadLevel("UnityIAPNew");
    }

    // Update is called once per frame
    void Update() {

    }
}
