/*
 * Unity component that toggles its own GameObject's active state when called.
 */
using UnityEngine;

public class SimpleEnableScript : MonoBehaviour {

    public void OnParentEnabled() {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
