/*
 * Rewrites the attached Text on Start, turning the first short bracket tag such as [ff0000] into a
 * rich-text color opening tag. The color is closed by replacing [-] or by appending a closing tag
 * at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextIdentifierConversion : MonoBehaviour {

	string colorTagOpen = "<color=#";
	string colorTagEnd = ">";
	string colorTagClose = "</color>";

	// Use this for initialization
	void Start () {
		idenConvers ();
	}

	public void idenConvers(){
		Text text = transform.GetComponent<Text> ();

		Debug.LogError ("text----" + text.text);

		string str = text.text;


		if (str.Contains ("[")) {
			// Only the first "[" and "]" are found; without "]" eindex stays 0, the difference is
			// negative, and the branch below is skipped.
			int sindex = str.IndexOf ("[");
			Debug.LogError ("Sindex--" + sindex);
			int eindex = 0;
			if (str.Contains ("]")) {
				eindex = str.IndexOf ("]");
				Debug.LogError ("Eindex--" + eindex);
			}



			// The tag may hold at most 8 characters, so "[ff0000]ab" gives sindex 0 and eindex 7
			// and becomes "<color=#ff0000>ab".
			if (eindex > sindex && eindex - sindex <= 9) {

				Debug.LogError ("(Eindex - Sindex)--" + (eindex - sindex) );

				// The "]" is replaced first, so the longer insert at sindex cannot shift eindex.
				str = str.Remove (eindex, 1).Insert (eindex, colorTagEnd).Remove (sindex, 1).Insert (sindex, colorTagOpen);

				Debug.LogError ("str--" + str);

			}


			if (str.Contains ("[-]")) {
				str = str.Replace ("[-]", colorTagClose);
			} else if (str.Contains (colorTagOpen)) {
				str = str.Insert (str.Length, colorTagClose);
			}

		}

		text.text = str;

		Debug.LogError ("text-2222---" + text.text);

	}

}
