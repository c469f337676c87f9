using UnityEngine;
using UnityEngine.UI;

namespace Menus {
[AddComponentMenu("Scripts/GUI/Menus/Garage")]

public class Garage : Menu
{
	[System.Serializable]
    public class Submenu
	{
		public Menu menu;
		public Button button;
	}

	public Submenu[] submenus;

	public void OnEnable()
	{
		bool isSubMenuOpen = false;
		foreach( Submenu submenu in submenus )
		{
			if( submenu.menu.gameObject.activeInHierarchy ||
				MenuManager.PendingOpen(submenu.menu.name))
			{
				isSubMenuOpen = true;
			}
		}

		if( ! isSubMenuOpen )
		{
			submenus[0].menu.Show();
		}
	}

    public void Update()
	{
		base.Update();

		foreach( Submenu submenu in submenus )
		{
			submenu.button.interactable = ! submenu.menu.gameObject.activeInHierarchy;
			submenu.button.GetComponent<Pulsing>().enabled = submenu.button.interactable;
		}
	}
}

} //namespace
