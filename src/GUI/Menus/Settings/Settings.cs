using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/Settings")]

public class Settings : Menu
{
	public Toggle musicOnOff;
	public Toggle soundOnOff;

	void Start()
	{
		musicOnOff.isOn = PlayerProgressInstance.instance.data.settings.musicOn;
		soundOnOff.isOn = PlayerProgressInstance.instance.data.settings.sfxOn;
	}

	public void MusicOnOff( bool value )
	{
		SettingsManager.MusicOnOff( value );
	}

	public void SoundOnOff( bool value )
	{
		SettingsManager.SoundOnOff( value );
	}

	public void LanguageChange()
	{
		SettingsManager.SelectNextLanguage();
	}
}

} //namespace
