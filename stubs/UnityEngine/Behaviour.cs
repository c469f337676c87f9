// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isOn = true;

		public bool enabled
		{
			get { return isOn; }
			set {
				if (isOn == value) return;
				isOn = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Wake();
				else Sleep();
			}
		}

		internal override bool isEnabled { get { return isOn; } }

		public bool isActiveAndEnabled { get { return isOn && gameObject.activeInHierarchy; } }
	}
}
