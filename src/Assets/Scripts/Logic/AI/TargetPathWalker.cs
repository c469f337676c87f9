using UnityEngine;

[AddComponentMenu("Scripts/AI/Target Path Walker")]
public class TargetPathWalker : MonoBehaviour
{
	Animator animator;

	[Tooltip("The path that will give walking directions.")]
	public Path path;

	[HideInInspector]
	public float progress;
	[HideInInspector]
	public float atProgress;
	[HideInInspector]
	public Vector3 target;
	[HideInInspector]
	public float direction = -1;
	
	void Start()
	{
		animator = GetComponent<Animator>();
	}
	
	// Callbacks
	
	// Callback for processing animation movements for modifying root transform (look in http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnAnimatorMove.html)
	void OnAnimatorMove()
	{
		if(path == null || animator == null)
			return;
		
		float magnitude = animator.deltaPosition.magnitude;
		// Without root motion in this frame, neither position nor rotation changes.
		if (magnitude < float.Epsilon)
			return;
		
		// Calculate a new progress on target path
		float normalizedAnimDelta = magnitude / path.SplineLength;
		progress += normalizedAnimDelta * direction;
		progress = Mathf.Clamp(progress, 0, 1);

		// calculate new position, if we stay on same distance from origin as we started
		Vector3 originTarget = path.GetPos(progress); // new position on path
		// This is the vector from the walker to its target. The step is taken along it with the
		// same length as the animation's move.
		Vector3 origin =  target - transform.localPosition;
		Vector3 originTargetTowards = transform.localPosition + origin.normalized * magnitude;
		
		// lerp between empty path lerp and same distance lerp, where 
		// on end of path we will receive same distance to end point as if we never changed path
		// so we can walk to our target.
		float whereWeAreFactor = Mathf.Abs(1 - progress) / (1 - atProgress);
		Vector3 resultPosition = Vector3.Lerp(originTarget, originTargetTowards, whereWeAreFactor);
		
		// do same for facing direction
		Vector3 dir = path.GetDir(progress); // new direction on path
		Vector3 lookInDirection = transform.localPosition + dir.normalized * direction;
		Vector3 lookToTarget = transform.localPosition + origin.normalized;
		
		Vector3 resultDirection = Vector3.Lerp(lookInDirection, lookToTarget, whereWeAreFactor);
		
		transform.localPosition = resultPosition;
		Quaternion rotation;
		// The walker turns toward the blended direction at rate 2 rather than snapping to it.
		Helpers.LookAtOverTime(transform, resultDirection, 2, out rotation);
		transform.rotation = rotation;
	}


}
