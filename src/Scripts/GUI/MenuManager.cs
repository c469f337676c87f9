using UnityEngine;

[AddComponentMenu("Scripts/GUI/Menu Manager")]

public class MenuManager : MonoBehaviour
{
	public Menu currentMenu;

	static string menuFromOtherScene;

	public static bool PendingOpen(string menu)
	{
		if( menuFromOtherScene == null )
		{
			return false;
		}

		string[] result = menuFromOtherScene.Split(new char[]{'/'});
		foreach( string res in result )
		{
			if( res == menu )
			{
				return true;
			}
		}
		return false;
	}

	void Start()
	{
		if( currentMenu != null )
		{
			currentMenu.Show();
		}

		if( menuFromOtherScene != null )
		{
			string[] result = menuFromOtherScene.Split(new char[]{'/'});
			bool firstMenu = false;

			Menu[] menus = GetComponentsInChildren<Menu>(true);
			foreach(string res in result)
			{
				foreach(Menu menu in menus)
				{
					if( menu.name == res )
					{
						if( !firstMenu )
						{
							ShowMenu( menu );
							firstMenu = true;
						}
						else
						{
							menu.Show();
						}
						break;
					}
				}
			}

			menuFromOtherScene = null;
		}
	}

	public void ShowMenu( Menu menu )
	{
		if( menu == null )
		{
			return;
		}

		if( currentMenu != null )
		{
			currentMenu.Hide();
		}
		menu.Show();
		currentMenu = menu;
	}

	public void ShowMenuFromOtherScene( string menuName )
	{
		menuFromOtherScene = menuName;
	}

	void OnDestroy()
	{
		PauseGame.SetPause(false);
	}
}
