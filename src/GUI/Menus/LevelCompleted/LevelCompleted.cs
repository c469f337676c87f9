using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/LevelCompleted")]

public class LevelCompleted : Menu
{
	[System.Serializable]
    public class ReturnToMenu
	{
		public int episode;
		public int level;
		public UnityEngine.Events.UnityEvent gotoMenuAction;
	}

	public Text levelIndex;
	public Text episodeIndex;
	public Text money;
	public Image winner;
	public Image loser;
	public Text winnerText;
	public Text loserText;
	public ReturnToMenu[] returnToMenuData;
	public UnityEngine.Events.UnityEvent gotoMainMenu;
	public UnityEngine.Events.UnityEvent defaultEvents;
	private List<UnityEngine.Events.UnityEvent> gotoMenuEvents = new List<UnityEngine.Events.UnityEvent>();

	LevelCompleted()
	{
		EventManager.instance.AddListener<LevelRechedEvent>( OnLevelReached );
	}

	private void OnLevelReached( LevelRechedEvent e )
	{
		if( returnToMenuData == null )
		{ 
			return;
		}

		foreach( ReturnToMenu data in returnToMenuData )
		{
			if( data.episode == e.episode && data.level == e.level )
			{
				gotoMenuEvents.Add (data.gotoMenuAction);
			}
		}
	}

	void OnDestroy()
	{
		EventManager.instance.RemoveListener<LevelRechedEvent>( OnLevelReached );
	}

	void Start()
	{
		money.text = PlayerProgressInstance.instance.moneyLevel.ToString();
		episodeIndex.text = PlayerProgressInstance.instance.currentEpisode.ToString();
		levelIndex.text = PlayerProgressInstance.instance.currentLevel.ToString();
	}

	public void SetVictory( bool victory )
	{
		if( victory )
		{
			winner.gameObject.SetActive( true );
			winnerText.gameObject.SetActive( true );
			loser.gameObject.SetActive( false );
			loserText.gameObject.SetActive( false );
		}
		else
		{
			winner.gameObject.SetActive( false );
			winnerText.gameObject.SetActive( false );
			loser.gameObject.SetActive( true );
			loserText.gameObject.SetActive( true );
		}
	}

	public void ProceedToMenu()
	{
		if( gotoMenuEvents.Count == 0 )
		{
			//call default action
			defaultEvents.Invoke();
		}
		else
		{
			foreach( UnityEngine.Events.UnityEvent gotoMenu in gotoMenuEvents )
			{
				gotoMenu.Invoke();
			}

			//clear the list to keep it clean
			gotoMenuEvents.Clear();
		}
		gotoMainMenu.Invoke();
	}
}

} //namespace
