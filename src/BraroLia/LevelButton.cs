using UnityEngine;
using UnityEngine.UI;
using BraroLia.Localization;

namespace BraroLia
{
	/// <summary>
	/// One level in the level list. MenuManager copies the template and sets levelNumber, so each
	/// copy loads its own level.
	/// </summary>
	public class LevelButton : MonoBehaviour
	{
		public int levelNumber = 1;
		public Text textLevelNumber;
		public LANRIDORLocalizedText title;
		public MenuManager menuManager;
		public Button button;
		public GameObject imageLock;
		public GameObject[] stars;

		// stars is the saved levelStarsN: -1 locked, 0 open, above 0 passed with that many stars.
		public void SetStars(int count)
		{
			imageLock.SetActive(count < 0);
			button.interactable = count >= 0;
			for (int i = 0; i < stars.Length; i++)
				stars[i].SetActive(i < count);
		}

		public void OnBtnLevel()
		{
			menuManager.OnBtnLevel(levelNumber);
		}
	}
}
