/*
 * Drives the player sideways from on-screen input or device tilt while isActive is set. It also
 * handles two consumable abilities, a time slowdown and a shield, whose remaining counts live in
 * PlayerPrefs under abil1 and abil0. Using one spends a count and raises UPDATE_GUI, so the
 * counters and movement buttons refresh. It then blocks the other ability until a coroutine clears
 * both flags. Trigger contacts end the run on an obstacle unless the shield is up, and bank
 * prizeAmount for each coin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraroLia;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerController : MonoBehaviour
{
    private float Dx;
    private float Dy;

    public int speed;
    private float startLocalPos;
    public float amplitude;

    public int prizeAmount;

    public bool isActive;
    public GameObject[] buttonsMove;

	[Header("Game")]
	public bool abilkaTimeActive;
	public bool abilkaShieldActive;

    private Animator anim;

    private string playerPrefsString = "abil";

    [Header("Button")]
	public btnCD buttonTimeScale;
    public btnCD buttonShield;

    public float timeShildActive;
    public float timeTimeActive;
	public float timeScaleFactor;
    private bool oneAbilActive;

    public Text textTimeCount;
    public Text textShildCount;

    public AudioSource[] deadSound;
    public AudioSource collectSound;
    
    private void Start ()
    {
        startLocalPos = transform.localScale.x;
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.UPDATE_GUI, ShowAbilCount);
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.UPDATE_GUI, UpdateControl);
        
        ShowAbilCount();
        UpdateControl();
        anim = GetComponent<Animator>();
        isActive = false;
    }

    void OnDestroy()
    {
        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.UPDATE_GUI, ShowAbilCount);
        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.UPDATE_GUI, UpdateControl);
    }

    void Update()
    {
        if (isActive)
        {
            UpdatePosition();
        }
    }

    void UpdateControl()
    {
        foreach (var button in buttonsMove)
        {
            button.SetActive(GameManager.Instance.controlType == 0);
        }
    }

    void UpdatePosition ()
    {
        // Time scale is reasserted every frame unless a window is open, so the slowdown holds
        // while its flag is set and normal speed returns as soon as the flag clears.
        if (!GameManager.Instance.windowsActive)
        {if (abilkaTimeActive) {
                Time.timeScale = timeScaleFactor;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        // Control type 0 uses the on-screen axis; otherwise tilt is doubled and clamped, so a tilt
        // reading of 0.5 already gives full speed.
        if (GameManager.Instance.controlType == 0)
        Dy = CrossPlatformInputManager.GetAxis("Horizontal");
        else Dy = Mathf.Clamp(Input.acceleration.x*2f, -1f, 1f);

        {
            // The lerp factor exceeds 1 at typical frame rates (0.016 × 100 = 1.6) and Lerp clamps
            // it, so the animator value effectively snaps to the input.
            var v = Mathf.Lerp(anim.GetFloat("speed"), Dy, Time.deltaTime * 100f);
            anim.SetFloat("speed", v );
            // x moves by speed times input per second and is clamped to ±amplitude around the
            // parent.
            transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x + speed*Dy*Time.deltaTime, -amplitude, amplitude), transform.localPosition.y, transform.localPosition.z);
        }
    }

    public void ButtonAbilClick (int abilNum)
    {
        if (oneAbilActive)
        return;
        
        if (CheckAbilCount(abilNum) == false)
            return;
        
        LANRIDORFlurry.Instance.pSetEventStr("Use booster" + abilNum);


        // The slowdown's wait is multiplied by timeScaleFactor because WaitForSeconds runs on
        // scaled time: with 5 seconds and factor 0.5, the coroutine waits 2.5 scaled seconds,
        // which last 5 real seconds.
        float time;
		if (abilNum == 1) {
            buttonTimeScale.SetTimer(timeTimeActive * timeScaleFactor);
            buttonShield.DisableBtnCd(true);
			abilkaTimeActive = true;
			time = timeTimeActive * timeScaleFactor;
		} else {
            buttonShield.SetTimer(timeShildActive);
            buttonTimeScale.DisableBtnCd(true);
			abilkaShieldActive = true;
			time = timeShildActive;

		}
        oneAbilActive = true;
        StartCoroutine(AbilityCoroutine(time));
    }

    public void ShowAbilCount ()
    { 
        textTimeCount.text = PlayerPrefs.GetInt(playerPrefsString + "1", 0).ToString();
        textShildCount.text = PlayerPrefs.GetInt(playerPrefsString + "0", 0).ToString();
    }
    /// <summary>
    /// Returns false with no change when the stored count is zero or less; otherwise it spends one
    /// use and raises UPDATE_GUI so the counters redraw.
    /// </summary>
    bool CheckAbilCount (int num)
    {
        var count = PlayerPrefs.GetInt(playerPrefsString + num, 0);

        if (count <= 0)
            return false;
        PlayerPrefs.SetInt(playerPrefsString + num, count - 1);
        print(PlayerPrefs.GetInt(playerPrefsString + "0", 0));
        print(PlayerPrefs.GetInt(playerPrefsString + "1", 0));
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);

        return true;
    }

    private IEnumerator AbilityCoroutine (float time)
    {
        yield return new WaitForSeconds(time);
        oneAbilActive = false;
        buttonTimeScale.DisableBtnCd(false);
        buttonShield.DisableBtnCd(false);
		abilkaShieldActive = false;
		abilkaTimeActive = false;
    }
	
	public void OnTriggerEnter (Collider other)
	{
        if (other.CompareTag("obstacle"))
        {
            // While the shield is active, obstacles are passed through with no effect.
            if (!abilkaShieldActive)

            {
                other.gameObject.GetComponent<ObstacleItem>().Interaction(gameObject);
                GameManager.Instance.Lose();
                GameManager.Instance.SoundStop("Music");
                isActive = false;
                // Shuffles the death sounds by random keys and plays the first; First throws if
                // the array is empty.
                deadSound.OrderBy(r => Random.Range(0f, 1f)).First().Play();
            }
        }
        if (other.CompareTag("money"))
        {
            print("money");
            GameManager.Instance.Add_Money(prizeAmount);
            GameManager.Instance.CollectItem();
            collectSound.Play();
            Destroy(other.gameObject);
        }
	}
}
