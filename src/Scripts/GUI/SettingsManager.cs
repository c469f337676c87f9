using UnityEngine;

public static class SettingsManager
{
	public static void MusicOnOff( bool value )
	{
		PlayerProgressInstance.instance.data.settings.musicOn = value;

		Jukebox jukebox = GameObject.FindObjectOfType<Jukebox>();
		if( jukebox != null )
		{
			jukebox.MusicOnOff( PlayerProgressInstance.instance.data.settings.musicOn );
		}
	}

	public static void SoundOnOff( bool value )
	{
		PlayerProgressInstance.instance.data.settings.sfxOn = value;

		Jukebox jukebox = GameObject.FindObjectOfType<Jukebox>();
		if( jukebox != null )
		{
			jukebox.SoundOnOff( PlayerProgressInstance.instance.data.settings.sfxOn );
		}
	}

	public static int currentLanguage
	{
		get
		{
			return PlayerProgressInstance.instance.data.settings.languageIndex;
		}
	}

	public static void SelectNextLanguage()
	{
		PlayerProgressInstance.instance.data.settings.languageIndex ++;

		LocalizationManager localization = GameObject.FindObjectOfType<LocalizationManager>();
		if( localization != null )
		{
			PlayerProgressInstance.instance.data.settings.languageIndex %= localization.languageData.languages.Length;
			
			localization.SwitchLanguage();
		}
	}
}
