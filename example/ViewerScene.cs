// Host-side scene of the animation viewer, built in code the way the Unity scene holds it: a canvas with the
// monster panel (monster and clip lists wired to the viewer, length, frame rate and a play button) and the viewer
// listing the game's monsters.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class ViewerScene
{
	public const string Name = "AnimationViewer";

	public static void Register(LevelAssets a)
	{
		Host.RegisterScene(Name, () => Scene(a));
	}

	/// <summary>A list of the panel with its caption.</summary>
	static Dropdown PanelList(GameObject panel, string name)
	{
		Dropdown dropdown = Host.Child(panel, name, typeof(Dropdown)).GetComponent<Dropdown>();
		dropdown.captionText = Host.Child(dropdown.gameObject, "Caption", typeof(Text)).GetComponent<Text>();
		return dropdown;
	}

	static void Scene(LevelAssets a)
	{
		// The viewer's clip data, which the Unity project fills: each monster's animations as its animator holds them.
		AnimationViewer viewer = new GameObject("Viewer").AddComponent<AnimationViewer>();
		viewer.monsters = a.gameStructure.episodes[0].monsters.Concat(new[] { a.napoleon }).ToArray();
		foreach (Monster monster in viewer.monsters) {
			viewer.animationData.Add(new AnimationViewer.MonsterAnimations {
				monster = monster,
				clips = monster.GetComponent<Animator>().runtimeAnimatorController.states
					.Select(s => new AnimationClip { name = s.name, length = s.length, frameRate = 30 }).ToArray(),
			});
		}

		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		GameObject panel = Host.Child(canvas, "MonsterPanel");
		PanelList(panel, "MonstersList").onValueChanged.AddListener(chosen => viewer.SelectMonster());
		PanelList(panel, "AnimationList").onValueChanged.AddListener(chosen => viewer.SelectAnimation());
		Host.Child(panel, "AnimLength", typeof(Text));
		Host.Child(panel, "Frames", typeof(Text));
		Host.Child(panel, "Play", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(viewer.PlayAnimation);
	}
}
