/*
 * Places one level marker on the map and sets it up from the player's progress. Start locks the
 * marker, or builds a label, a button and sometimes a level-reached effect under a shared canvas
 * parent, then adds previews of the monsters and items that this level unlocks. Update keeps the
 * effect over the marker on screen. The spawned button calls OnTouched, which spends energy and
 * plays a sound; after that, InvokeSceneLoad raises the load event and records the episode and
 * level to load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

[AddComponentMenu("Scripts/Scene/Level Milestone")]
public class LevelMilestone : MonoBehaviour 
{
	public NotificationData notifications;
	public ItemPool[] itemInfo;
	
	public Image itemSlotPrefab;
	public Transform itemInfoTrans;
	private bool transInverted;
	
	public UnityEvent loadLevelEvent;
	public UnityEvent ontTouchedEvent;
	public UnityEvent unableToLoadLevel;
	public GameObject lockMesh;
	
	public Text label;
	public Button button;
	public GameObject levelReachedEffect;
	
	private GameObject levelReachedInst;
	
	public LocalizedStringId levelString;
		
	private Text labelInst;
	private Button buttonInst;
	
	public int episodeIndex;
	public int levelIndex;
	
	public Vector3 monsterOffset = new Vector3(0.5f,0f,0.25f);
	
	private Transform millestoneParent;

	private void Start () {
		// A level beyond levelReached is locked. Disabling the component stops Update and makes
		// OnTouched return at once. The lock mesh is shifted along -x by the capsule collider's
		// radius.
		if (PlayerProgressInstance.instance.data.levelReached < levelIndex) {
			this.enabled = false;
			var lockObj = Instantiate(lockMesh, this.transform.position, this.transform.rotation);
			var e = Vector3.zero;
			e.x = this.GetComponent<CapsuleCollider>().radius; 
			lockObj.transform.position -= e; 
		}
		
		// This is true when levelIndex >= levelReached. For example, with levelReached 5, markers
		// 5, 6 and up are flipped on y, and marker 4 is not. transInverted tells ShowItemInfo to
		// mirror the item anchor to match.
		if (PlayerProgressInstance.instance.data.levelReached - 1 < levelIndex) {
			InvertScale(this.transform);
			transInverted = true;
		}
		
		var canvas = FindObjectOfType<Canvas>();
		millestoneParent = canvas.transform.FindChild("LevelMillestoneParent");
		
		// At this point enabled is false only for locked markers, so they get no label, button or
		// effect.
		if (this.enabled) {
			// Only the marker of the level the player has just reached gets the highlight effect.
			if (PlayerProgressInstance.instance.data.levelReached == levelIndex) {
				levelReachedInst = Instantiate(levelReachedEffect);
				
				levelReachedInst.transform.SetParent(millestoneParent, false);
				
			}
			
			labelInst = Instantiate(label); 
			labelInst.transform.SetParent(millestoneParent, false);
			// The localized prefix is followed directly by the number, so a prefix "Level " with
			// index 3 gives "Level 3".
			labelInst.text = levelString.GetString() + levelIndex;
			// UIOverSceneObject is pointed at this marker's transform so the UI element can follow
			// it.
			labelInst.GetComponent<UIOverSceneObject>().root = this.transform;

			buttonInst = Instantiate(button); 
			buttonInst.transform.SetParent(millestoneParent, false);
			buttonInst.GetComponent<UIOverSceneObject>().root = this.transform;
			buttonInst.GetComponent<UIButtonOverObject>().root = this.transform;			
			buttonInst.onClick.AddListener(() => OnTouched ());
		}
		
		// The previews run for locked markers as well.
		ShowMonsterInfo();
		ShowItemInfo();
	}
	
	private void InvertScale(Transform trans) {
		var scale = trans.localScale;
		scale.y *= -1;
		trans.localScale = scale;
	}
	
	private void InvertPos(Transform trans) {
		var pos = trans.localPosition;
		pos.y *= -1;
		trans.localPosition = pos;
	}
	
	private void ShowMonsterInfo() {
		foreach (InfoBanner infoBanner in notifications.monsterNotifications) {
			if (infoBanner.target.GetComponent<Monster>().levelUnlocked == levelIndex) {
				var monster = Instantiate(infoBanner.target.gameObject, this.transform.position, Quaternion.identity);
				float monsterScale = 0.25f;
				monster.transform.localScale = new Vector3(monsterScale, monsterScale, monsterScale);
				// The copy is scaled to a quarter of its size and offset from the marker, by (0.5,
				// 0, 0.25) with the default monsterOffset.
				monster.transform.position -= monsterOffset;
			}
		}
	}
	
	private void ShowItemInfo() {
		foreach (var pool in itemInfo) {
			foreach (var item in pool.items) {
				var prog = item.GetComponent<ItemProgress>();
				// An item unlocked at level N is previewed on marker N+1, so levelUnlocked 3 shows
				// on marker 4.
				if (prog.levelUnlocked+1 == levelIndex) {
					var image = Instantiate(this.itemSlotPrefab);
					image.transform.SetParent(millestoneParent, false);
					image.sprite = item.GetComponent<ItemUI>().icon;
					// The flag is cleared after the first match, so itemInfoTrans is mirrored once
					// per marker, however many items share it.
					if (transInverted) {
						InvertPos(itemInfoTrans);
						transInverted = false;
					}
					
					image.GetComponent<UIOverSceneObject>().root = itemInfoTrans;
				}
			}
		}
	}
	
	private void Update ()
	{
		// The effect lives on the canvas, so it is placed at the marker's screen-space position.
		Vector3 pos = Camera.main.WorldToScreenPoint (this.transform.position);
		
		if (Camera.main && levelReachedInst) {
			levelReachedInst.transform.position = pos;
		}
	}
	
	private void OnTouched () {
		if (!this.enabled) return;
		
		var energy = FindObjectOfType<Energy>();
		if (energy) {
			// With zero or negative energy the level does not load and unableToLoadLevel fires.
			// Without an Energy object the level loads at no cost.
			if (energy.energy <= 0) {
				unableToLoadLevel.Invoke();
				return;
			}
			
			energy.OnStartLevel();
		}
		
		ontTouchedEvent.Invoke();
		
		Jukebox jukebox = FindObjectOfType<Jukebox>();
		if (jukebox) {
			jukebox.Transition(jukebox.startLevel);
		}
		
		float audioTimeout = 0f;
		AudioSource audioSource = GetComponent<AudioSource>();
		if (audioSource) {
			// The load waits for the clip's length so the sound can finish first.
			audioTimeout = audioSource.clip.length;
			audioSource.PlayOneShot(audioSource.clip);
		}
		
		StartCoroutine(InvokeSceneLoad(audioTimeout));
	}
	
	private IEnumerator InvokeSceneLoad (float timeout) {
		yield return new WaitForSeconds(timeout);
		loadLevelEvent.Invoke();
		PlayerProgressInstance.instance.currentEpisode = episodeIndex;
		PlayerProgressInstance.instance.currentLevel = levelIndex;
		yield return 0;
	}
}
