/*
 * Fetches a rewarded video ad as soon as the object wakes, polls for it each frame and shows it
 * once it is available, then destroys itself. A display listener set in Start pauses the game and
 * mutes audio while the ad is on screen. When the ad hides, it restores both and grants the
 * reward. Polling runs on unscaled time, so it keeps counting down while the game is paused.
 */
using System;
using Heyzap;

public class GBNHZshowReward : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject btn;
	public int rewardType;

	private bool isPause;
	private float t;

	private float loadtime = 3.5f;
	private float updatetime = 10000;
	
	private void Awake()
	{
		loadtime = 3.5f;
		updatetime = 10000;
		ShowReward ();
	}
	
	/// <summary>
	/// Fires the button's onShow event and logs an analytics event; reward type 0 also adds 100 to
	/// the stored %MONEY% variable.
	/// </summary>
	void GetReward()
	{
		btn.GetComponent<GBNHZbtnReward> ().onShow.Invoke ();
		if (rewardType == 0)
		{
			LANRIDORFlurry.Instance.pSetEventStr ("Gold Earned Shop");
			BraroLia.Localization.LANRIDORVariables.Instance.SaveVariable("%MONEY%", BraroLia.Localization.LANRIDORVariables.Instance.GetVariable("%MONEY%") + 100);
		}
		else if (rewardType == 1)
		{
			LANRIDORFlurry.Instance.pSetEventStr ("Gold Earned Shop");
			
		}
	}
	
	void Start()
	{

		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			if (adState.Equals("show"))
			{
				PauseOn();
			}
			if (adState.Equals("hide"))
			{
				PauseOff();
				GetReward();
			}
			if (adState.Equals("click"))
			{
			}
			if (adState.Equals("failed"))
			{
			}
			if (adState.Equals("available"))
			{
			}
			if (adState.Equals("fetch_failed"))
			{
			}
			if (adState.Equals("audio_starting"))
			{
			}
			if (adState.Equals("audio_finished"))
			{
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
	}
	
	/// <summary>
	/// Remembers whether time was already stopped before the ad, so PauseOff leaves it stopped
	/// instead of resuming play.
	/// </summary>
	void PauseOn()
	{

		if (
			UnityEngine.Time.timeScale == 0
			) 
		{
			isPause=true;
		}
		UnityEngine.Time.timeScale = 0;
		UnityEngine.AudioListener.volume = 0;
		
	}
	
	void PauseOff()
	{
		
		UnityEngine.Time.timeScale = 1;
		if (isPause) 
		{
			UnityEngine.Time.timeScale = 0;
			isPause = false;
		}
		UnityEngine.AudioListener.volume = 1;
	}
	
	public void ShowReward()
	{
		t = loadtime;
		HZIncentivizedAd.Fetch();
	}
	
	void Update()
	{
		// t starts at loadtime 3.5, so the first availability check comes after 1.5 seconds, and
		// at 3.5 seconds loading is ended and the object destroyed.
		t -=UnityEngine.Time.unscaledDeltaTime;
		if (t < 2)
		{
			if (t < 0)
			{
				btn.GetComponent<GBNHZbtnReward>().EndLoading();
				UnityEngine.Object.Destroy(gameObject);
			}
			if (HZIncentivizedAd.IsAvailable())
			{
				t = updatetime;
				
				HZIncentivizedAd.Show();
				btn.GetComponent<GBNHZbtnReward>().EndLoading();
				UnityEngine.Object.Destroy(gameObject);
				
				
			}
		}
		
	}
	
}
