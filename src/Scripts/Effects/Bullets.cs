/*
 * Bullet effect that flies in a straight line from its spawn point to a target position, then
 * plays its hit animation and damages one monster within its scaled sphere radius. Flight time
 * scales with distance: speed seconds for every dist units.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Bullets")]
[RequireComponent(typeof(SphereCollider))]
[AnimatorTrigger("GoToHit")]
[RequireComponent(typeof(Animator))]
public class Bullets : Effect {
  [Tooltip("Speed of bullet in seconds - how much time is required to travel the distance.")]
  public float speed = 1.0f;

  [Tooltip("Distance that is traveled for 1 unit of speed.")]
  public float dist = 30.0f;

  [HideInInspector]
  public Damage weaponDamage;

  [HideInInspector]
  public Vector3 target;

  private Vector3 start;
  private float startTime;
  private float totalDistance;

  public LocalizedStringId criticalString;

  private SphereCollider bulletsCollider;
  private Rigidbody rbody;

  private bool targetReached = false;

  public void SetTarget(Vector3 t) {
    // store the global coordinates of the target.
    target = t;
  }

  void Start() {
    bulletsCollider = GetComponent<SphereCollider>();
    rbody = GetComponent<Rigidbody>();
    
    startTime = Time.time;
    start = rbody.position;
    // The target must be set before Start, since the flight distance is fixed here.
    totalDistance = Vector3.Distance(start, target);
    rbody.position = transform.position;
  }

  void FixedUpdate() {
    if (targetReached == true) {
      return;
    }

    // E.g. speed 1, dist 30 and distance 60 give 2 seconds of flight; percent passes 1 on arrival.
    float percent = (Time.time - startTime) / (speed * (totalDistance / dist));
    Vector3 newPosition = Helpers.MoveLinear(start, target, percent);

    rbody.position = newPosition;

    // The hit fires once, on the first physics step past full travel; targetReached then stops
    // further moves.
    if (targetReached == false && percent > 1.0f) {
      gameObject.GetComponent<Animator> ().SetTrigger("GoToHit");
			targetReached = true;
      OnBulletsHit();
    }
  }

  private void OnBulletsHit() {
    // start bullets trace on hit
    TraceHitMonsters();
  }

  private void TraceHitMonsters() {
    float scale = transform.localScale.x;
    float radius = bulletsCollider.radius;
    // The radius is scaled by the x scale only, e.g. radius 0.5 at scale 2 checks 1 unit.
    Collider[] collidedObjects = Physics.OverlapSphere(rbody.position, radius * scale);

    foreach (Collider obj in collidedObjects) {
      GameObject go = obj.gameObject;
      if (go.GetComponent<Monster>() != null) {
        // calc damage
        bool isCritical = false;
        // Damage is rolled per hit; critical hits also float localized text just below the monster
        // on screen.
        float dmgAmount = weaponDamage.GetDamage(ref isCritical);

        if (isCritical) { 
          Vector3 pos = go.transform.position + Vector3.down;
          Vector3 position2d = Camera.main.WorldToScreenPoint(pos);        

          EventManager.instance.RaiseEvent(new TextFadeUpEvent(criticalString.GetString(), position2d)); 
        }
        
        // apply damage to visited monster
        Health h = go.GetComponent<Health>();
        h.ApplyDamage(dmgAmount, weaponDamage.type);
        go.BroadcastMessage("OnActorHit", SendMessageOptions.DontRequireReceiver);
				// Only the first monster in the overlap results is damaged.
				break;
      }
    }

    return;
  }
}
