using System.IO;
using System.Xml.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the string of its key, in the current language, on the TextMeshPro beside it.
/// </summary>
public class XmlText : MonoBehaviour {
	public string key;

	public string CurrentString = string.Empty;

	private static XDocument Texts;

	private void Start() {
		SetText();
	}

	public void SetText() {
		if (Texts == null) {
			Texts = XDocument.Load(Path.Combine(Application.streamingAssetsPath, "Texts.xml"));
		}

		CurrentString = Texts.Root.Element(key).Element(LanguageSet.Current.ToString()).Value;
		GetComponent<TextMeshPro>().text = CurrentString;
	}
}
