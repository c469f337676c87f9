/*
 * Loads one language's XML into a path-to-text dictionary and serves lookups from it. The language
 * index comes from SettingsManager and wraps around the configured list. SwitchLanguage rebuilds
 * the dictionary, then pushes new text into every active LocalizedString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[AddComponentMenu("Scripts/Localization/Localization Manager")]
public class LocalizationManager : MonoBehaviour {

	public LanguageData languageData;

	public int currentLanguage = 1;

	private Dictionary<string, string> dictionary = new Dictionary<string, string>();

	void Awake() {
		ParseLanguage();
	}

	public void SwitchLanguage() {
		ParseLanguage();

		LocalizedString[] all = Object.FindObjectsOfType<LocalizedString>();
		foreach (LocalizedString s in all) {
			s.UpdateText(s.strId);
		}
	}

	private void ParseLanguage() {
		dictionary.Clear();

		currentLanguage = SettingsManager.currentLanguage;
		// Wraps the stored index into range, so at least one language must be configured.
		currentLanguage %= languageData.languages.Length;

		ReadLanguage( languageData.languages[currentLanguage] );
	}

	private void ReadLanguage(Language language) {
		XmlDocument doc = new System.Xml.XmlDocument();
		doc.LoadXml(language.textData.text);
		XmlNodeList list = doc.SelectNodes(".//*");
		
		foreach (XmlNode node in list) {
			if (GetValue(node) == null) {
				continue;
			}
	
			string path = GetPath(node);
			string value = GetValue(node);

			if (language.reversed) {
				value = Helpers.Reverse(value);
			}

			// Add throws on a repeated path, so each element path must be unique within one
			// language file.
			dictionary.Add(path, value);
		}
	}

	private string GetValue(XmlNode node) {
		if (node.FirstChild != null && node.FirstChild.Value != null) {
			return node.InnerText;
		}
		return null;
	}

	private string GetPath(XmlNode node) {
		string path = string.Empty;
		// Walks up to the root element, prefixing each name: for
		// <strings><menu><play>Play</play></menu></strings> this yields strings/menu/play.
		for (XmlNode n = node; n.ParentNode != null; n = n.ParentNode) {
			string str = string.Empty;
			if (path != string.Empty) {
				str = "/" + path;
			}
			path = n.Name + str;
		}
		return path;
	}

	public string GetLocalizedString(string path) {
		string r = string.Empty;

		// For a missing path TryGetValue overwrites r with null, so callers get null, not an empty
		// string.
		dictionary.TryGetValue(path, out r);

		return r;
	}

	public string[] GetAllPaths() {
		ParseLanguage();

		List<string> strs = new List<string>();
		foreach (KeyValuePair<string, string> p in dictionary) {
			strs.Add(p.Key);
		} 

		return strs.ToArray();
	}

}
