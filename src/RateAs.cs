/*
 * A five-star rating widget. RateAsButton(n) lights the first n stars and turns off the rest. It
 * then opens a feedback email for low ratings or the store page for high ones, or the Amazon link
 * for one company. OnDisable resets all five stars to off. GetEmail maps the normalized company
 * name to a support address.
 */
using UnityEngine;

public class RateAs : MonoBehaviour {

	public GameObject[] starsOn;
	public GameObject[] starsOff;

	void OnDisable() {
		// The count of 5 is fixed, so both arrays need at least five elements or the loop throws
		// IndexOutOfRangeException.
		for (int i=0; i<5; i++) {
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
	}

	private string email = "support@lanridor.example";
	void Awake() {
		// Awake replaces the initial address with GetEmail's result, which is empty for any
		// company not in the table.
		email = GetEmail();
	}

	private string GetEmail () {
		string email = string.Empty;
		// The name is lowercased, trimmed of whitespace, then trimmed of spaces, '*' and '.' at
		// both ends. For example, " Dorsa Tix. " becomes "dorsa tix".
		var trimmedCompany = Application.companyName.ToLower().Trim().Trim(new char[] {' ', '*', '.'});
		var cleanedString = trimmedCompany;
		var charArray = trimmedCompany.ToCharArray();
		int spaceIdx = 0;
		// Each removal shifts later characters left by one, so subtracting spaceIdx maps the
		// original index to the index in cleanedString. In "dorsa tix", the space at i=5 is
		// removed at index 5, giving "dorsatix".
		for (int i = 0; i < charArray.Length; ++i) {
			if (charArray[i] == ' ') {
				cleanedString = cleanedString.Remove(i - spaceIdx, 1);
				++spaceIdx;
			}
		}
		switch(cleanedString) {
		case "dorsatix":
			email = "support@dorsatix.example";
			break;
		case "talnedex":
			email = "support@talnedex.example";
			break;
		case "talnelor":
			email = "support@talnelor.example";
			break;
		case "dalbevex":
			email = "support@dalbevex.example";
			break;
		case "fensazo":
			email = "support@fensazo.example";
			break;
		case "zendevex":
			email = "support@zendevex.example";
			break;
		case "briberio":
			email = "support@briberio.example";
			break;
		case "lanridor":
			email = "support@lanridor.example";
			break;
		case "norrotec":
			email = "support@norrotec.example";
			break;
		case "fenvivo":
			email = "support@fenvivo.example";
			break;
		case "valdatix":
			email = "support@valdatix.example";
			break;
		case "galnonor":
			email = "support@galnonor.example";
			break;
		case "torsavia":
			email = "support@torsavia.example";
			break;
		case "branotor":
			email = "support@branotor.example";
			break;
		case "ixsaro":
			email = "support@ixsaro.example";
			break;
		case "melleto":
			email = "support@melleto.example";
			break;
		case "calrolor":
			email = "support@calrolor.example";
			break;
		default:
			// With an empty address, RateAsButton still opens a mailto: link that has no
			// recipient.
			email = string.Empty;
			break;
		}
		return email;
	}

	public void RateAsButton(int n) {
		// Valid n is 0 to 5. For n=3, stars 0-2 light and 3-4 go dark. An n above 5 throws in this
		// loop, and a negative n throws in the next one.
		for (int i=0; i<n; i++) {
			starsOn[i].SetActive(true);
			starsOff[i].SetActive(false);
		}
		for (int i=n; i<5; i++) {
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}

		// The raw company name is compared, and exactly "ValnoNix" goes to Amazon whatever the
		// rating.
		if(Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix"){
			// Ratings 1 to 3 open a feedback email, and ratings 4 and 5 open this app's store
			// page.
			if(n < 4) {
				Application.OpenURL("mailto:" + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
			} else {
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			}
		} else { //Amazon
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
		}
	}
}
