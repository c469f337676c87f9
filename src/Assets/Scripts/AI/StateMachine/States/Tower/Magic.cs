/*
 * A mage tower attack state built on Attack. Enter also finds the laser origin transform by name
 * the first time. The OnAttack animation callback attaches a magic effect to the target and draws
 * a new laser line from the origin to it.
 */
using System;
using UnityEngine;

namespace Tower
{	
	[AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Magic")]
	[AnimatorTrigger("GoToIdle")]
	public class Magic : Attack {
		public GameObject magicPrefab;
		public GameObject magicLaserPrefab;
		public string laserTransName;
		Transform laserSnap;
		LineRenderer laserInst;
		
		[Range(1f, 100f), Tooltip("Set same width as LineRenderer used for drawing the actual line.")]
		public float laserWidth = 1.0f;
		string propertyName = "_MainTex";
		
		public override void Enter()
		{
			base.Enter();

			if ( laserSnap == null )
			{
				laserSnap = Helpers.FindRecursive(transform, laserTransName);
			}
		}
		
		[AnimationEventCallback]
		public void OnAttack()
		{
			if (aiTower.target == null)
				return;

			GameObject o = GameObject.Instantiate(magicPrefab);
			o.transform.SetParent(aiTower.target.transform, false);

			GameObject laserObj = GameObject.Instantiate(magicLaserPrefab);
			laserInst = laserObj.GetComponent<LineRenderer>();
			DrawLaser();
		}
		
		void DrawLaser()
		{
			if (!laserInst)
				return;
			
			// The texture repeats by the square root of the distance divided by laserWidth; a
			// target 16 units away with width 2 gives an x tiling of 2.
			float length = Mathf.Sqrt(Vector3.Distance(laserSnap.position, aiTower.target.transform.position));
			length = length / laserWidth;
			
			laserInst.SetPosition(0, laserSnap.position);
			laserInst.SetPosition(1, aiTower.target.transform.position);
			Vector2 curScale = laserInst.material.GetTextureScale(propertyName);
			curScale.x = length;
			laserInst.material.SetTextureScale(propertyName, curScale);
		}
		
		public override void Exit()
		{
			base.Exit();
		}
	}
}
