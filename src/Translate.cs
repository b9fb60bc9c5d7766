/*
 * Picks one language from a text of the form "Portuguese|English|Spanish", based on the system
 * language. Start applies it once, and callers call Refresh after changing the text.
 */
using UnityEngine;
using UnityEngine.UI;


public class Translate : MonoBehaviour {

	private Text texto;

	void Start () {
		Refresh ();
	}

	void Update () {

	}

	public void Refresh() {
		texto = gameObject.GetComponent<Text>();
		TranslateText(texto);
	}

	void TranslateText(Text textRef){
		int index 		= 0;
		int length 		= 0;
		string text 	= textRef.text;
		length 			= text.Length;
		index 			= text.IndexOf("|");

		bool portugues  = (Application.systemLanguage == SystemLanguage.Portuguese);
		bool espanol    = (Application.systemLanguage == SystemLanguage.Spanish);

		// Text without a separator is left as it is.
		if ( index > - 1 ) {
			if ( portugues ){
				// With Portuguese the first segment is kept.
				textRef.text = text.Substring(0, index);
			} else {
				// Otherwise the first segment is dropped and the rest is split again: English and
				// other languages keep the second segment, and Spanish keeps the third. For
				// example, "Recorde 120|Record 120|Recorde 120" becomes "Record 120" in English.
				textRef.text = text.Substring(index + 1, length - (index + 1));
				text = textRef.text;
				length 			= text.Length;
				index 			= text.IndexOf("|");
				if ( index > - 1 ) {
					if ( !espanol ){
						textRef.text = text.Substring(0, index);
					} else {
						textRef.text = text.Substring(index + 1, length - (index + 1));
					}
				}
			}
		}

	}
}
