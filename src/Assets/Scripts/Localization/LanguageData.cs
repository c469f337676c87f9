/*
 * Asset listing the languages the localization manager picks from by index.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageData : ScriptableObject {
	
	public Language[] languages;

}
