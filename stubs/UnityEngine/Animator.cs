// Stand-in for Unity's Animator: plays the states of host-given controller data, fires animation events and root motion.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Controller data the host gives: states entered by trigger name, with length, loop or next state,
	/// root-motion speed scaled by a float parameter, and animation events (message names at times).</summary>
	public class RuntimeAnimatorController : Object
	{
		[Serializable]
		public class State
		{
			public string name;
			public string trigger;
			public float length = 1f;
			public bool loop;
			public string next;
			public float rootSpeed;
			public string speedParameter;
			/// <summary>No transition leaves the state (a death): triggers are ignored once it is entered.</summary>
			public bool final;
			public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

			public State Event(float time, string message)
			{
				events.Add(new KeyValuePair<float, string>(time, message));
				return this;
			}
		}

		public List<State> states = new List<State>();
		public List<string> parameters = new List<string>();

		public State AddState(string name, string trigger, float length, bool loop = false, string next = null, float rootSpeed = 0, string speedParameter = null, bool final = false)
		{
			var s = new State { name = name, trigger = trigger, length = length, loop = loop, next = next, rootSpeed = rootSpeed, speedParameter = speedParameter, final = final };
			states.Add(s);
			if (speedParameter != null && !parameters.Contains(speedParameter)) parameters.Add(speedParameter);
			return s;
		}
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		[NonSerialized] RuntimeAnimatorController.State state;
		[NonSerialized] float stateTime, firedUpTo;
		[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; state = null; }
		}

		public Vector3 deltaPosition { get; private set; }

		/// <summary>The name of the state playing now, for the host to read.</summary>
		public string currentState { get { return Current()?.name; } }

		public AnimatorControllerParameter[] parameters
		{
			get { return controller == null ? new AnimatorControllerParameter[0] : controller.parameters.Select(p => new AnimatorControllerParameter { name = p }).ToArray(); }
		}

		RuntimeAnimatorController.State Current()
		{
			if (state == null && controller != null && controller.states.Count > 0) Enter(controller.states[0]);
			return state;
		}

		void Enter(RuntimeAnimatorController.State s)
		{
			state = s;
			stateTime = 0;
			firedUpTo = -1;
		}

		public void SetTrigger(string name)
		{
			RuntimeAnimatorController.State s = controller?.states.FirstOrDefault(x => x.trigger == name);
			// Unlike Unity, where a trigger stays set until a transition uses it, this stub enters
			// the matching state at once, restarting it if it is already playing, and drops the
			// trigger when no state matches or the current state is final.
			if (s != null && (state == null || !state.final)) Enter(s);
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

		internal void Tick(float dt)
		{
			RuntimeAnimatorController.State s = Current();
			if (s == null) return;
			float speed = s.speedParameter != null && floats.ContainsKey(s.speedParameter) ? floats[s.speedParameter] : 1f;
			stateTime += dt * speed;
			foreach (var e in s.events.ToList()) {
				if (state != s) break;
				if (e.Key > firedUpTo && e.Key <= stateTime) gameObject.SendMessage(e.Value, null, SendMessageOptions.DontRequireReceiver);
			}
			if (state != s) return;
			firedUpTo = stateTime;
			deltaPosition = transform.forward * s.rootSpeed * speed * dt;
			foreach (Component c in gameObject.components.ToArray())
				if (c is Behaviour b && b.enabled) Messages.Send(c, "OnAnimatorMove", null, false);
			if (state == s && stateTime >= s.length) {
				RuntimeAnimatorController.State next = controller.states.FirstOrDefault(x => x.name == s.next);
				if (s.loop) {
					stateTime -= s.length;
					firedUpTo = -1;
				} else if (next != null) Enter(next);
			}
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		/// <summary>The clip played last, for the host to read.</summary>
		public string playing { get; private set; }

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip c) ? c : null; }

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) return false;
			playing = animation;
			return true;
		}
	}
}
