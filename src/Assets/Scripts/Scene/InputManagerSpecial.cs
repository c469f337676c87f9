/*
 * Invokes onEscapeAction when Escape is released; ApplicationQuit is a parameterless method that
 * can be bound as its target.
 */
using UnityEngine;
using UnityEngine.Events;

[AddComponentMenu("Scripts/Scene/Input Manager Special")]
public class InputManagerSpecial : MonoBehaviour {

    public UnityEvent onEscapeAction;

    void Start() {
        
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            onEscapeAction.Invoke();
        }
    }

    public void ApplicationQuit() {
        Application.Quit();
    }

}
