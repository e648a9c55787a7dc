/*
 * Runs a cooldown on the Button on this GameObject. SetTimer starts it, and LateUpdate keeps the
 * button non-interactable until the timer passes while filling the imageButton images.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnCD : MonoBehaviour
{
    public float timer;
    public float duration;
    public float startTimer;
    private Button button;
    public float CD_multiplier = 1f;

    public int water;
    public int energy;

    public Image[] imageFilled;
    public Image[] imageButton;

    void Start()
    {
        button = GetComponent<Button>();
    }

    void LateUpdate()
    {
        if (timer > Time.time)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }

        foreach (Image imgBtn in imageButton)
        {
            // With duration 4 and 1 second left, the fill is 1 - 1/4 = 0.75. Once the timer
            // passes, the value exceeds 1, and Unity clamps fillAmount to 1.
            imgBtn.fillAmount = 1 - ((timer - Time.time) / duration);
        }
    }

    public void SetTimer(float xTime)
    {
        // CD_multiplier scales every cooldown, so 10 with a multiplier of 0.5 gives 5 seconds.
        duration = xTime * CD_multiplier;
        startTimer = Time.time;
        timer = Time.time + duration;
    }
    public void DisableBtnCd(bool disable)
    {
        foreach (Image imgBtn in imageButton)
        {
            imgBtn.enabled = !disable;
        }
    }

}
