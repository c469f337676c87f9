/*
 * Scrolls the camera along the world z axis, starting at the milestone of the player's last
 * reached level. Each frame a touch or mouse drag is projected onto a horizontal plane through
 * planeBase so the ground follows the finger. A decaying velocity added by the move buttons is
 * then applied. Either move is dropped if it would leave the bounding collider.
 */
using UnityEngine;

namespace CameraEffects {
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("Scripts/Camera/Side Scrolling")]
	public class SideScrolling : MonoBehaviour {
		public Collider boundingCollider;
		private Vector3 lastMousePosition;
		public GameObject levelMilestones;

		public Transform planeBase;
		private Plane plane;

		private float velocity;
		private float velocityUpdate;

		public SideScrolling() {
		}

		void Start() {
			LookAtMilestone(PlayerProgressInstance.instance.data.levelReached - 1);
			plane = new Plane(Vector3.up, planeBase.position);
		}

		void LookAtMilestone(int index) {
			// An index past the last milestone is clamped to the last child.
			if (index >= levelMilestones.transform.childCount) {
				index = levelMilestones.transform.childCount - 1;
			}

			Transform milestone = levelMilestones.transform.GetChild(index);
			Vector3 pos = milestone.position;
			Vector3 prevPos = transform.position;
			// Only z is taken from the milestone; the camera keeps its x and y.
			prevPos.z = pos.z;
			transform.position = prevPos;
			
		}

		public void MoveLeft() {
			MoveCamera(-1);
		}

		public void MoveLeftFast() {
			MoveCamera(-2);
		}

		public void MoveRight() {
			MoveCamera(1);
		}

		public void MoveRightFast() {
			MoveCamera(2);
		}

		void MoveCamera(float sideScroll) {
			// Buttons push velocity opposite to the given sign, ten units per second per step; the
			// fast variants push twice as much.
			velocity -= sideScroll * 10;
			velocityUpdate = Time.time;
		}

		void ScrollCamera(float sideScroll) {
		}

		void UpdateCamera() {
			// The lerp factor grows with time since the last push, reaching 1 after 3 seconds, so
			// velocity decays to zero within that time.
			velocity = Mathf.Lerp(velocity, 0.0f, (Time.time-velocityUpdate) / 3.0f);
			Vector3 pos = transform.position;
			pos.z += velocity * Time.deltaTime;
			if (boundingCollider.bounds.Contains(pos)) {
				transform.position = pos;
			} else {
				// Hitting the bounds stops the motion instead of sliding along them.
				velocity = 0;
			}
		}

		float GetScrollDelta() {
			Vector2 prev = Vector2.zero;
			Vector2 cur = Vector2.zero;

			if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchSupported) {
				if (Input.touchCount > 0) {
					if (Input.GetTouch(0).phase == TouchPhase.Moved) {
						cur = Input.GetTouch(0).position;
						prev = cur - Input.GetTouch(0).deltaPosition;
					}
				}
			} else if (SystemInfo.deviceType == DeviceType.Desktop) {
				if (Input.GetMouseButtonDown(0)) {
					lastMousePosition = Input.mousePosition;
				}
				if (Input.GetMouseButton(0)) {
					prev = lastMousePosition;
					cur = Input.mousePosition;
					lastMousePosition = Input.mousePosition;
				}
			}

			float diff = prev.x - cur.x;
			float scroll = diff / Camera.main.pixelWidth;
			
			return scroll;
		}

		void UpdateCameraScroll() {
			Vector2 prev = Vector2.zero;
			Vector2 cur = Vector2.zero;

			if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchSupported) {
				if (Input.touchCount > 0) {
					Touch touch = Input.GetTouch(0);
					if (touch.phase == TouchPhase.Moved) {
						cur = touch.position;

            if (touch.deltaTime > 0 && touch.deltaPosition.magnitude > 0) {
						  // Rescales the touch delta from the touch's own interval to this frame's
						  // deltaTime.
						  prev = cur - touch.deltaPosition * (Time.deltaTime / touch.deltaTime);
            } else {
              prev = cur;
            }
					}
				}
			} else if (SystemInfo.deviceType == DeviceType.Desktop) {
				if (Input.GetMouseButtonDown(0)) {
					lastMousePosition = Input.mousePosition;
				}
				if (Input.GetMouseButton(0)) {
					prev = lastMousePosition;
					cur = Input.mousePosition;
					lastMousePosition = Input.mousePosition;
				}
			}

			Vector3 prevPoint = Vector3.zero;
			Vector3 curPoint = Vector3.zero;

			Ray prevRay = Camera.main.ScreenPointToRay(prev);
			Ray curRay = Camera.main.ScreenPointToRay(cur);

      float dist = 0.0f;

			if (plane.Raycast(prevRay, out dist)) {
				prevPoint = prevRay.GetPoint(dist);
			}
			if (plane.Raycast(curRay, out dist)) {
				curPoint = curRay.GetPoint(dist);
			}

			Vector3 dif = Vector3.zero;
			// Moves the camera opposite to the drag's z motion on the plane, keeping the grabbed
			// point under the finger.
			dif.z = -(curPoint.z - prevPoint.z);

			Vector3 pos = transform.position + dif;
			if (boundingCollider.bounds.Contains(pos)) {
				transform.position = pos;
			}
		}

		void Update() {
			UpdateCameraScroll();
			UpdateCamera();
		}
	}
}
