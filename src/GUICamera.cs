/*
 * Exposes the most recently awakened GUI camera object through a static reference.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
    public static GUICamera _instance = null;

    void Awake() {
        _instance = this;
    }
}
