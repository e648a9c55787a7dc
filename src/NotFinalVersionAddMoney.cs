using UnityEngine;
using UnityEngine.SceneManagement;

public class NotFinalVersionAddMoney : MonoBehaviour {

    void Start()
    {
        // Destroys this object at the end of its first frame.
        Destroy(this.gameObject);
    }

	public void AddMoney(int count) {
		// Reads %MONEY%, adds 1000, saves it back and prints the stored value.
		float money=BraroLia.Localization.LANRIDORVariables.Instance.GetVariable("%MONEY%");
		money+=1000.0f;
		BraroLia.Localization.LANRIDORVariables.Instance.SaveVariable("%MONEY%",money);
		print(BraroLia.Localization.LANRIDORVariables.Instance.GetVariable("%MONEY%"));
	}

	public void ClearPlayerPrefs(){
		PlayerPrefs.DeleteAll();
		// Reloading the current scene lets its objects start again after every saved preference
		// was wiped.
		SceneManager.LoadScene(Application.loadedLevel);
	}

	void Update () {
	
	}
}
