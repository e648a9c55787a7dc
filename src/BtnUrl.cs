/*
 * Button handlers that open external pages. OpenPolicy starts from GBNHZinit.GetUrlPolicy() and
 * falls back to a table keyed by Application.companyName. OpenGameURL opens either this app's
 * store page or a publisher page, chosen by isMoreGames and the company name.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour {

	public void OpenPolicy () {
		string url = GBNHZinit.GetUrlPolicy();
		// Any policy URL shorter than 5 characters counts as missing. An empty string, length 0,
		// therefore goes to the company table.
		if(url.Length < 5) {
			// Spaces are removed before matching, so "Dorsa Tix" matches "DorsaTix". Matching is
			// case-sensitive.
			string companyName = Application.companyName.Replace(" ", string.Empty);
			// There is no default case, so an unlisted company keeps the short URL, and that URL
			// is still passed to OpenURL below.
			switch(companyName) {
			case "DorsaTix":
				url = "https://dorsatix.example/privacy-policy";
				break;
			case "TalneDex":
				url = "http://talnedex.example/privacy-policy";
				break;
			case "LANRIDOR":
				url = "http://lanridor.example/privacy-policy";
				break;
			case "DalbeVex":
				url = "http://dalbevex.example/privacy-policy";
				break;
			case "TalneLor":
				url = "http://talnelor.example/privacy-policy";
				break;
			case "FensaZo":
				url = "http://fensazo.example/privacy-policy";
				break;
			case "BribeRio":
				url = "https://briberio.example/privacy-policy";
				break;
			case "ZendeVex":
				url = "https://zendevex.example/privacy-policy";
				break;
			case "NorroTec":
				url = "https://norrotec.example/privacy-policy";
				break;
			case "FenviVo":
				url = "https://fenvivo.example/privacy-policy";
				break;
			case "ValdaTix":
				url = "https://valdatix.example/privacy-policy";
				break;
			case "GalnoNor":
				url = "https://galnonor.example/privacy-policy";
				break;
			case "TorsaVia":
				url = "https://torsavia.example/privacy-policy";
				break;
			case "BranoTor":
				url = "https://branotor.example/privacy-policy";
				break;
			case "MelleTo":
				url = "https://melleto.example/privacy-policy";
				break;
			case "IxsaRo":
				url = "https://ixsaro.example/privacy-policy";
				break;
			case "ValreZa":
				url = "https://valreza.example/privacy-policy";
				break;
			case "CalroLor":
				url = "https://calrolor.example/privacy-policy";
				break;
			case "TorroVik":
				url = "https://torrovik.example/privacy-policy";
				break;
			case "CalmeVex":
				url = "https://calmevex.example/privacy-policy";
				break;
			case "EvveNor":
				url = "https://evvenor.example/privacy-policy";
				break;
			case "QuasaTo":
				url = "https://quasato.example/privacy-policy";
				break;
			case "MelveVan":
				url = "https://melvevan.example/privacy-policy";
				break;
			case "LannoVex":
				url = "https://lannovex.example/privacy-policy";
				break;
			case "BranoNex":
				url = "https://branonex.example/privacy-policy";
				break;
			case "DraleVan":
				url = "https://dralevan.example/privacy-policy";
				break;
			}
				
		}
		Application.OpenURL(url);
	}

	/// <summary>
	/// False opens this app's own store listing, and true opens a publisher page.
	/// </summary>
	public bool isMoreGames;
	
	public void OpenGameURL() {
		if(!isMoreGames) {
			if(Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix") { //Default
				// bundleIdentifier is appended as the store id, so the link points at this app's
				// own listing.
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			} else { //Amazon
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
			}
		} else { //more games
			// Here spaces are removed before comparing, so "Valno Nix" reaches the Amazon branch
			// in this path but not in the one above.
			if(Application.companyName.Replace(" ", string.Empty) == "ValnoNix") { //Amazon
				Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011");
			} else if(Application.companyName.Replace(" ", string.Empty) == "FensaZo") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=FensaZo");
			} else if(Application.companyName.Replace(" ", string.Empty) == "TalneDex") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneDex");
			} else if(Application.companyName.Replace(" ", string.Empty) == "DalbeVex") {
				// The developer id in a link does not always equal the company name being tested.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Trigger%20Team");
			} else if(Application.companyName.Replace(" ", string.Empty) == "LANRIDOR") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc");
			} else if(Application.companyName.Replace(" ", string.Empty) == "DorsaTix") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=DorsaTix");
			} else if(Application.companyName.Replace(" ", string.Empty) == "TalneLor") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneLor");
			} else if(Application.companyName.Replace(" ", string.Empty) == "ZendeVex") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ZendeVex");
			} else if(Application.companyName.Replace(" ", string.Empty) == "BribeRio" || Application.companyName.Replace(" ", string.Empty) == "ValdaBex") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=BribeRio");
			} else if(Application.companyName.Replace(" ", string.Empty) == "NorroTec") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=NorroTec");
			} else if(Application.companyName.Replace(" ", string.Empty) == "ValdaTix") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Cartoon+World+Games");
			} else if(Application.companyName.Replace(" ", string.Empty) == "FenviVo") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Big%20Mad%20Games");
			} else if(Application.companyName.Replace(" ", string.Empty) == "GalnoNor") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Pixel%20Island");
			} else if(Application.companyName.Replace(" ", string.Empty) == "TorsaVia") {
				Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID_1");
			} else if(Application.companyName.Replace(" ", string.Empty) == "BranoTor") {
				Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID_2");
			} else if(Application.companyName.Replace(" ", string.Empty) == "IxdaLix") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Fair+Casino+Games");
			} else if(Application.companyName.Replace(" ", string.Empty) == "IxsaRo") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Wild%20Animals%20Life");
			} else if(Application.companyName.Replace(" ", string.Empty) == "CalroLor") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Go%20Reality");
			} else if(Application.companyName.Replace(" ", string.Empty) == "MelleTo") {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Life%20Sim%20Games");
			} else if(Application.companyName.Replace(" ", string.Empty) == "TorroVik") {
				// There is no final else, so a company not listed in this chain opens nothing.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TorroVik");
			}
		}
	}
	
			
}
