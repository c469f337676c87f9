/*
 * Turns screen touches into player shots. On touch devices OnEvent ignores the Ended phase. A
 * touch ray that hits a Gift opens it instead of shooting. Otherwise the touch position is stored
 * and OnPlayerShoot is broadcast. turnTarget and bulletsTarget are then worked out from that
 * stored position.
 */
using UnityEngine;

/// <summary>
///   Process player shoot events
/// </summary>
[AddComponentMenu("Scripts/EventListener/PlayerShoot")]
public class PlayerShootListener : EventListener<ScreenTouchEvent>
{
  [HideInInspector]
  public Vector3 tracePosition;

  [HideInInspector]
  public Vector3 turnTarget
  {
    get
    {
      return Helpers.TouchToMapPosition(transform, tracePosition);
    }
  }

  [HideInInspector]
  public Vector3 bulletsTarget
  {
    get
    {
      Ray ray = Camera.main.ScreenPointToRay(tracePosition);
      RaycastHit[] hits = Physics.RaycastAll(ray);

      // Uses the first Monster in RaycastAll's results, which Unity does not sort by distance.
      foreach (RaycastHit hit in hits)
      {
        Monster monster = hit.collider.GetComponent<Monster>();
        if (monster != null)
        {
          // Starts a ray beyond the monster at twice the hit distance and casts it back, so the
          // capsule raycast finds its far side; the midpoint of the near and far hits aims into
          // the body.
          Ray monsterRay = new Ray(ray.GetPoint(hit.distance*2), ray.direction*-1);
          CapsuleCollider collider = monster.GetComponent<CapsuleCollider>();
          RaycastHit monsterHit;
          collider.Raycast(monsterRay, out monsterHit, float.MaxValue);

          Vector3 target = Vector3.Lerp(hit.point, monsterHit.point, 0.5f);
          return target;
        }
      }
      // With no monster under the touch, aims at the map point from Helpers.TouchToMapPosition.
      return turnTarget;
    }
  }

  override public void OnEvent(ScreenTouchEvent e)
  {
    if (Input.touchSupported && e.touchPhase == TouchPhase.Ended)
      return;

    bool openGift = false;

    Ray ray = Camera.main.ScreenPointToRay(e.tracePosition);
    RaycastHit[] hits = Physics.RaycastAll(ray);

    foreach (RaycastHit hit in hits)
    {
      if (hit.collider.GetComponent<Gift>())
      {
        hit.collider.BroadcastMessage("OpenGift", SendMessageOptions.DontRequireReceiver);
        openGift = true;
      }
    }

    if (openGift)
      return;

    tracePosition = e.tracePosition;
    BroadcastMessage("OnPlayerShoot", e.tracePosition);
  }
}
