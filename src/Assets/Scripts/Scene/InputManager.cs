/*
 * Turns pointer input that is not over UI into a ScreenTouchEvent each frame: touches on handheld
 * devices, or the held left mouse button on desktop. Only the first collected entry is raised.
 * Nothing is raised during a GUI drag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("Scripts/Scene/Input Manager")]
public class InputManager : MonoBehaviour {

	private enum MouseClick {
		Left = 0,
		Right = 1,
		Middle = 2
	}

    private struct InputData {
        public Vector3 pos;
        public TouchPhase phase;
    }

	[HideInInspector]
	public bool isGUIDrag;

	void Update() {
        if (isGUIDrag) {
            return;
        }

        var allInput = new List<InputData>();
        
        // Touches
        if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchSupported) {
	        foreach (Touch touch in Input.touches) {
	            // Touches over UI are dropped, so the first touch not over UI is the one reported.
	            if (EventSystem.current.IsPointerOverGameObject( touch.fingerId )) {
	                continue;
	            }

                var data = new InputData();
                data.pos = touch.position;
                data.phase = touch.phase;
                allInput.Add(data);
	        }
		}

		// Mouse - same as touches but with just single touch without touch phase
		if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetMouseButton((int) MouseClick.Left)) {
		    if (!EventSystem.current.IsPointerOverGameObject()) {
                var data = new InputData();
                data.pos = Input.mousePosition;
                // Mouse input always reports Canceled as its phase and is raised every frame the
                // button is held.
                data.phase = TouchPhase.Canceled;
                allInput.Add(data);
		    }
		}

        if (allInput.Count > 0) {
            EventManager.instance.RaiseEvent(new ScreenTouchEvent(allInput[0].pos, allInput[0].phase));
        }
	}


}
