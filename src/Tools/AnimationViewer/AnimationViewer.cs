/*
 * A tool for browsing monster animations. It lists the monster prefabs in one dropdown, spawns the
 * chosen one with its scripts, animator and collider removed, and gives it a legacy Animation
 * holding that monster's clips from animationData. A second dropdown lists the clip names, and the
 * selected clip's length and frame rate are shown. Every widget is looked up by child name under
 * MonsterPanel on the first Canvas found.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AnimationViewer : MonoBehaviour {

	[System.Serializable]
	public class MonsterAnimations {
		public Monster monster;
		public AnimationClip[] clips;
	}
	
	public Monster[] monsters;
	
	[HideInInspector]
	public List<MonsterAnimations> animationData = new List<MonsterAnimations>();
	
	private GameObject currentMonster;
	
	private GameObject monsterPanel;
	
	// Use this for initialization
	void Start () {
	
		InitUI();
	}
	
	private void DestroyComponents(GameObject gameObject) {
		Destroy(gameObject.GetComponent<AILogic>());
		// Removing every script leaves only the mesh, so the spawned monster stands still for
		// viewing.
		var components = gameObject.GetComponents<MonoBehaviour>();
		foreach (var component in components) {
			Destroy(component);
		}
		Destroy(gameObject.GetComponent<Animator>());
		Destroy(gameObject.GetComponent<Collider>());
	}
	
	private Dropdown GetAnimationList() 
	{
		return monsterPanel.transform.FindChild("AnimationList").GetComponent<Dropdown>();
	}
	
	private Dropdown GetMonstersList()
	{
		return monsterPanel.transform.FindChild("MonstersList").GetComponent<Dropdown>();
	}
	
	public void PlayAnimation() {
		Dropdown animDropdown = GetAnimationList();
		// The caption text is used as the clip key; it matches because clips are added under their
		// own names in SelectMonster.
		string animName = animDropdown.captionText.text;
		var anim = currentMonster.GetComponent<Animation>();
		anim.Play(animName);
	}
	
	public void SelectAnimation() {
		var anim = currentMonster.GetComponent<Animation>();
		Dropdown animDropdown = GetAnimationList();
		string animName = animDropdown.captionText.text;
		
		var animClip = anim.GetClip(animName);
		
		string length = "Length: " + animClip.length.ToString() + " sec";
		monsterPanel.transform.FindChild("AnimLength").GetComponent<Text>().text = length;
		
		string fps = "FPS: " + animClip.frameRate;
		monsterPanel.transform.FindChild("Frames").GetComponent<Text>().text = fps;
	}
	
	public void SelectMonster() {
		if (currentMonster) {
			Destroy(currentMonster);
		}
		
		//create selected monster
		Dropdown monstersDropdown = GetMonstersList();
		string monsterName = monstersDropdown.captionText.text;
		Monster monster = null;
		foreach (Monster m in monsters) {
			// Monsters are matched by object name, and the first match wins when names repeat.
			if (m.name == monsterName) {
				monster = m;
				break;
			}
		}
		currentMonster = Instantiate(monster.gameObject, Vector3.zero, Quaternion.identity);
		DestroyComponents(currentMonster);
		
		//add animation.
		AnimationClip[] clips = null;
		foreach (var m in animationData) {
			if (m.monster == monster) {
				clips = m.clips;
				break;
			}
		}
		var anim = currentMonster.AddComponent<Animation>();
		List<string> animNames = new List<string>();
		// clips comes from the animationData entry whose monster matches the selection.
		foreach (var clip in clips) {
			anim.AddClip(clip, clip.name);
			animNames.Add(clip.name);
		}
		
		Dropdown animDropdown = GetAnimationList();
		animDropdown.ClearOptions();
		animDropdown.AddOptions(animNames);
		
		// Refreshes the length and FPS text for the option now shown after the list is rebuilt.
		SelectAnimation();
	}
	
	private void InitUI() {
		Canvas canvas = FindObjectOfType<Canvas>();
		monsterPanel = canvas.transform.FindChild("MonsterPanel").gameObject;
		
		//add monsters.
		Dropdown monstersDropdown = GetMonstersList();
		List<string> monsterNames = new List<string>();
		foreach (Monster m in monsters) {
			monsterNames.Add(m.name);
		}
		monstersDropdown.AddOptions(monsterNames);
		
		// Shows the first listed monster at once, since the dropdown starts on its first option.
		SelectMonster();
	}
}
