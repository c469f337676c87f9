/*
 * Puts localized text into a UI Text component, looking its id up through the scene's
 * LocalizationManager on start and on every enable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Localization/String")]
public class LocalizedString : MonoBehaviour {

	public LocalizedStringId strId;

	void Start() {
		UpdateText();
	}

	void OnEnable() {
		UpdateText();
	}

	private void UpdateText() {
		Text guiText = GetComponent<Text>();
		guiText.text = strId.GetString();
	}

    public void UpdateText(LocalizedStringId id) {
        strId = id;
        UpdateText();
    }

}

[Serializable]
public class LocalizedStringId {

    public string id;

    public string GetString() {
        LocalizationManager l = UnityEngine.Object.FindObjectOfType<LocalizationManager>();
        // Without a LocalizationManager in the scene the text becomes empty.
        if (l) {
            return l.GetLocalizedString(id);
        }
        return string.Empty;
    }

}
