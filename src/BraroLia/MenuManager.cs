/*
 * Runs the main menu: on Awake it seeds missing PlayerPrefs keys, unlocks the level after each
 * completed one, clones a button per level, and sets the sound, music, sensitivity and
 * control-type widgets from stored values. Buttons and slider callbacks write changes back to
 * PlayerPrefs, which carries the chosen level and settings into the loaded scene. Update flips the
 * sound or music state whenever its slider crosses 0.05. Listeners added on enable or start are
 * removed on disable or destroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BraroLia
{
	public class MenuManager : MonoBehaviour
	{
		[Header("GUI")]
		public GameObject popupMainMenu;
		public GameObject popupLevels;
		public GameObject popupOptions;
		public GameObject textLoading;
		public GameObject textLoadingLevel;
		public GameObject canvasLoading;
		public GameObject popupNoMoney;

		public GridLayoutGroup panelLevel;
		public SwipePanelLevel panelLevelSwipe;

		public Image[] controlTypeImage;

		[Header("Button Sound On/Off")]
		public Image imageSoundButton;
		public Sprite soundEnabled;
		public Sprite soundDisabled;
		public Slider soundSlider;
		public float soundValue;

		[Header("Button Music On/Off")]
		public Image imageMusicButton;
		public Sprite musicEnabled;
		public Sprite musicDisabled;
		public Slider musicSlider;
		public float musicValue;

		[Header("Sensitivity")]
		public Slider senseSlider;
		public float senseMin;

		[Header("Buttons Select Level")]
		public GameObject panelLevels;
		public GameObject levelButton;
		public LevelButton[] levelButtons;

		[Header("Main")]
		public Camera cameraMain;
		public AudioListener cameraAudioListener;
		public AudioSource soundEffects;
		public AudioSource music;

		[Header("Game Parameters")]
		public int levelMax = 6;
		public float senseMax = 1.0f;
		public float senseValue = 0.5f;
		public bool soundOn = true;
		public bool musicOn = true;

		public int controlType;

		private float ftimer;

		[Header("IAP")]
		public GameObject iapMessage;
		public GameObject iapMessageGold;

		public void OpenGameUrl(string sUrl)
		{
			Application.OpenURL(sUrl);
		}

		public void OnBtnQuit()
		{
			Application.Quit();
		}

		// Кнопка Запуск уровня
		public void OnBtnStart()
		{
			// Time.timeScale is global and survives scene loads, so it is reset here so that the
			// next scene runs at normal speed.
			Time.timeScale = 1;
			// PlayerPrefsLoad overwrites "levelMax" from the field during Awake. With a single
			// level the selection popup is skipped and level 1 loads directly.
			if (PlayerPrefs.GetInt("levelMax") == 1)
			{
				PlayerPrefs.SetInt("levelCurrent", 1);
				textLoading.SetActive(true);
				SceneManager.LoadScene("Game");
			}
			else
			{
				// Открыть окно с выбором уровня
				popupMainMenu.SetActive(false);
				popupLevels.SetActive(true);
			}
		}

		// Кнопка Выбора уровня
		public void OnBtnLevel(int n)
		{
			Debug.Log("<color=yellow><b>Уровень " + n + " загружен</b></color>");
			Time.timeScale = 1;
			PlayerPrefs.SetInt("levelCurrent", n);
			textLoadingLevel.SetActive(true);
			SceneManager.LoadScene("Game");
		}

		/// <summary>
		/// Called from Awake. Keys are written only when missing, except "levelMax", which always
		/// takes the field value. Stars mean -1 locked, 0 open and above 0 completed, and seeding
		/// "levelStars1" with 0 opens the first level on a fresh install.
		/// </summary>
		public void PlayerPrefsLoad()
		{
			// Записываем в системные переменные максимальный достигнутый уровень
			PlayerPrefs.SetInt("levelMax", levelMax);
			// Проверка, существует ли переменная громкости звука
			if (!PlayerPrefs.HasKey("sound"))
				PlayerPrefs.SetFloat("sound", 1.0f);
			// Проверка, существует ли переменная вкл/выкл звука
			if (!PlayerPrefs.HasKey("soundOnOff"))
				PlayerPrefs.SetInt("soundOnOff", 1);
			// Проверка, существует ли переменная громкости музыки
			if (!PlayerPrefs.HasKey("music"))
				PlayerPrefs.SetFloat("music", 1.0f);
			// Проверка, существует ли переменная вкл/выкл музыки
			if (!PlayerPrefs.HasKey("musicOnOff"))
				PlayerPrefs.SetInt("musicOnOff", 1);

			// Проверка, существует ли переменная чувствительности
			if (!PlayerPrefs.HasKey("sense"))
				PlayerPrefs.SetFloat("sense", senseValue);

			// Проверка, существует ли переменная очков
			if (!PlayerPrefs.HasKey("scores"))
				PlayerPrefs.SetInt("scores", 0);
			// Проверка, существует ли переменная номера выбранного уровня
			if (!PlayerPrefs.HasKey("levelCurrent"))
				PlayerPrefs.SetInt("levelCurrent", 0);

			// Проверка, существует ли переменная 1-го уровня
			if (!PlayerPrefs.HasKey("levelStars1"))
				PlayerPrefs.SetInt("levelStars1", 0);

			// In this ascending pass, a completed level opens its successor only if that level is
			// still locked, so stars already earned are kept. The last level is skipped. With
			// levelMax 3, stars 2, -1, -1 become 2, 0, -1, because the newly opened level 2 is not
			// above 0.
			for (int i = 1; i <= levelMax; i++)
			{
				// Проверка, существует ли переменная уровня, если нет, то создаём
				if (!PlayerPrefs.HasKey("levelStars" + i))
				{
					PlayerPrefs.SetInt("levelStars" + i, -1);
				}
				else if (PlayerPrefs.GetInt("levelStars" + i) > 0 && i != PlayerPrefs.GetInt("levelMax")) // Если уровень пройден, то:
				{
					// Открываем следующий
					if (PlayerPrefs.GetInt("levelStars" + (i + 1)) == -1)
						PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
				}
			}

			// Если уровней всего 1, то окно боковые кнопки не нужны
			if (levelMax != 1)
			{
				// Slot 0 reuses the template that is already in the hierarchy. Levels 2 and up get
				// clones under panelLevels, and each clone is given its number, label and text
				// key.
				levelButtons = new LevelButton[levelMax];
				// Выводим кнопки для прохождения уровней
				levelButtons[0] = levelButton.GetComponent<LevelButton>();
				levelButtons[0].title.TextKey = "LEVEL1";
				for (int i = 2; i <= levelMax; i++)
				{
					GameObject tempLevel = Instantiate(levelButton);
					tempLevel.transform.SetParent(panelLevels.transform);
					tempLevel.name = "btnLevel" + i;
					tempLevel.GetComponent<LevelButton>().levelNumber = i;
					tempLevel.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
					tempLevel.GetComponent<LevelButton>().title.TextKey = "LEVEL" + i;
					// SetParent keeps the world transform by default, which can alter localScale,
					// so the scale is reset to 1.
					tempLevel.transform.localScale = new Vector3(1f, 1f, 1f);
					levelButtons[i - 1] = tempLevel.GetComponent<LevelButton>();
				}
				LoadLevelButtons();
			}

			// Music & Sound
			soundOn = PlayerPrefs.GetInt("soundOnOff") == 1;
			// With sound off, the slider shows 0 while "sound" keeps the saved volume for the
			// toggle to restore.
			if (soundOn)
			{
				imageSoundButton.sprite = soundEnabled;
				soundSlider.value = PlayerPrefs.GetFloat("sound");
			}
			else
			{
				imageSoundButton.sprite = soundDisabled;
				soundSlider.value = 0;
			}
			musicOn = PlayerPrefs.GetInt("musicOnOff") == 1;
			if (musicOn)
			{
				imageMusicButton.sprite = musicEnabled;
				musicSlider.value = PlayerPrefs.GetFloat("music");
			}
			else
			{
				imageMusicButton.sprite = musicDisabled;
				musicSlider.value = 0;
			}

			// Sensitivity
			senseValue = Mathf.Clamp(PlayerPrefs.GetFloat("sense"), senseMin, senseMax);
			// The clamped sensitivity maps onto a 0–1 slider, and SaveSensitivityValue inverts the
			// mapping. With senseMin 0.1 and senseMax 1, a stored 0.55 gives 0.45 / 0.9 = 0.5.
			// This assumes senseMax differs from senseMin.
			senseSlider.value = (senseValue - senseMin) / (senseMax - senseMin);

			// The layout depends on the level count. Up to 4 levels use constraint count 1 and are
			// raised by Screen.width / 10 in integer pixels. Up to 8 use a count of 2, and more
			// than 8 use 2 with swiping enabled.
			if (levelMax <= 4)
			{
				// 4 level centered
				panelLevel.transform.position += new Vector3(0, Screen.width / 10, 0);
				panelLevel.constraintCount = 1;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			}
			else if (levelMax <= 8)
			{
				// 4x2 level centered
				panelLevel.constraintCount = 2;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			}
			else if (levelMax > 8)
			{
				// 4x2 level centered scrolled
				panelLevel.constraintCount = 2;
				panelLevelSwipe.enabled = true;
				// levelMax / 2 and its product with Screen.height are integer math. With 10 levels
				// on a 1080-pixel-high screen: 1436.4 − 5 × 1080 / 4.5 = 1436.4 − 1200 = 236.4.
				// Eleven levels give the same value.
				panelLevelSwipe.leftBorderX = Screen.height * 1.33f - levelMax / 2 * Screen.height / 4.5f;
			}

			// Загрузка выбора типа управления
			SetControlType(PlayerPrefs.GetInt("controlType", 0));
		}

		// Выгрузка кнопок уровней
		public void LoadLevelButtons()
		{
			// Expects levelButtons to hold levelMax entries, as built in PlayerPrefsLoad. Slot i
			// receives the stars of level i + 1.
			for (int i = 0; i < levelMax; i++)
				levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1)));
		}

		// Кнопка включения/выключения звука
		public void OnBtnSoundOnOff()
		{
			// Turning off saves the current slider value to "sound" before zeroing the slider, so
			// turning on can restore it. A slider dragged back up keeps its dragged value.
			if (PlayerPrefs.GetInt("soundOnOff") == 0)
			{
				PlayerPrefs.SetInt("soundOnOff", 1);
				soundOn = true;
				imageSoundButton.sprite = soundEnabled;
				if (soundSlider.value <= 0.05f)
					soundSlider.value = PlayerPrefs.GetFloat("sound");
			}
			else
			{
				PlayerPrefs.SetInt("soundOnOff", 0);
				PlayerPrefs.SetFloat("sound", soundSlider.value);
				soundOn = false;
				imageSoundButton.sprite = soundDisabled;
				soundSlider.value = 0;
			}
		}

		// Кнопка включения/выключения музыки
		public void OnBtnMusicOnOff()
		{
			if (PlayerPrefs.GetInt("musicOnOff") == 0)
			{
				PlayerPrefs.SetInt("musicOnOff", 1);
				musicOn = true;
				imageMusicButton.sprite = musicEnabled;
				if (musicSlider.value <= 0.05f)
					musicSlider.value = PlayerPrefs.GetFloat("music");
			}
			else
			{
				PlayerPrefs.SetInt("musicOnOff", 0);
				PlayerPrefs.SetFloat("music", musicSlider.value);
				musicOn = false;
				imageMusicButton.sprite = musicDisabled;
				musicSlider.value = 0;
			}
		}

		public void StartGame()
		{
			textLoading.SetActive(true);
			// Loads by build index 1 rather than by name, and sets neither "levelCurrent" nor
			// Time.timeScale.
			SceneManager.LoadScene(1);
		}

		private void OnCloudLoaded()
		{
			canvasLoading.SetActive(false);
		}

		private void ShowPopupNoMoney()
		{
			popupNoMoney.SetActive(true);
		}

		private void OnEnable()
		{
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.NO_MONEY, ShowPopupNoMoney);
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, OnCloudLoaded);
		}

		private void OnDisable()
		{
			LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.NO_MONEY, ShowPopupNoMoney);
			LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.CLOUD_LOADED, OnCloudLoaded);
		}

		private void Awake()
		{
			// Runs before Start and the first Update, so the widgets hold stored values before
			// Update compares the sliders with 0.05.
			PlayerPrefsLoad();
		}

		void CloseLoadinByLoadingCloud(bool cg)
		{
			textLoading.SetActive(false);
		}

		private void Start()
		{
			// The loading label stays visible until GBNHZinit invokes CloseLoadinByLoadingCloud,
			// which ignores its bool argument. OnDestroy removes that listener.
			textLoading.SetActive(true);
			GBNHZinit.AddOnLoadListener(CloseLoadinByLoadingCloud);
		}

		public void OnDestroy()
		{
			GBNHZinit.RemoveOnLoadListener(CloseLoadinByLoadingCloud);
		}

		public void SaveSoundValue()
		{
			PlayerPrefs.SetFloat("sound", soundSlider.value);
		}
		public void SaveMusicValue()
		{
			PlayerPrefs.SetFloat("music", musicSlider.value);
		}
		public void SaveSensitivityValue()
		{
			senseValue = senseMin + senseSlider.value * (senseMax - senseMin);
			PlayerPrefs.SetFloat("sense", senseValue);
		}

		public void SetControlType(int n)
		{
			controlType = n;
			// Every image is dimmed to 25% alpha, then the chosen one is made opaque, so one stays
			// highlighted. n must be a valid index into controlTypeImage.
			foreach (Image img in controlTypeImage)
				img.color = new Color(1f, 1f, 1f, 0.25f);
			controlTypeImage[controlType].color = new Color(1f, 1f, 1f, 1f);
			PlayerPrefs.SetInt("controlType", controlType);
		}

		private void Update()
		{
			// A slider dragged below 0.05 while on switches off through the toggle, which saves
			// that low value and zeroes the slider. A slider raised above 0.05 while off switches
			// back on and keeps the dragged value, since it is over the restore threshold. A value
			// of exactly 0.05 triggers neither.
			if (soundOn && soundSlider.value < 0.05f)
				OnBtnSoundOnOff();
			if (!soundOn && soundSlider.value > 0.05f)
				OnBtnSoundOnOff();

			if (musicOn && musicSlider.value < 0.05f)
				OnBtnMusicOnOff();
			if (!musicOn && musicSlider.value > 0.05f)
				OnBtnMusicOnOff();

			ftimer += Time.unscaledDeltaTime;
		}
	}
}
