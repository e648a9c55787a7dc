/*
 * Shows the player's money on every text in moneyCounters and switches the shop's tab panels.
 * Start reads the %MONEY% variable and subscribes updateMoney to UPDATE_GUI, so each such event
 * re-reads that variable. OnDestroy removes that subscription. AddMoney changes only the local
 * scores field.
 */
using System;
using BraroLia;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    [Serializable]
    public class Tab
    { 
        public GameObject panel;
        public Image button;
    }

    static ShopController instance;
    /// <summary>
    /// Looks up the first ShopController in the scene on first use and caches it. A destroyed
    /// cached object compares equal to null in Unity, so the lookup runs again.
    /// </summary>
    public static ShopController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopController>();
            }
            return instance;
        }
    }

    public float scores;
    public Tab[] tabs;
    public int selectedTab = 0;
    public Sprite activeTabSprite;
    public Sprite inactiveTabSprite;

    public Text[] moneyCounters;

    public int currentindex;

    void Awake()
    {

    }

    public void Start()
    {
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.UPDATE_GUI, updateMoney);
        scores = BraroLia.Localization.LANRIDORVariables.Instance.GetVariable("%MONEY%");
        SetMoney(scores);
    }

    public void updateMoney()
    {
        SetMoney(BraroLia.Localization.LANRIDORVariables.Instance.GetVariable("%MONEY%"));
    }

    public void SetMoney(float money)
    {
        string scoresText = money.ToString();
        foreach (Text txt in moneyCounters)
        {
            txt.text = scoresText;
        }
    }

    public void AddMoney(float add)
    {
        // Only the local field changes here, not %MONEY%, so the next UPDATE_GUI event shows the
        // variable's value over this total.
        scores += add;
        SetMoney(scores);
    }

    void OnDestroy()
    {
        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.UPDATE_GUI, updateMoney);
    }

    #region Tabs
    /// <summary>
    /// Each time the object is enabled, the first tab is shown again; tabs must therefore hold at
    /// least one entry.
    /// </summary>
    void OnEnable()
    {
        SelectTab(0);
    }

    public void SelectTab(int index)
    {
        // Hides all panels first so that only the chosen tab stays active. An index outside tabs
        // throws after every panel is already hidden.
        foreach (Tab tab in tabs)
        {
            tab.panel.SetActive(false);
            tab.button.sprite = inactiveTabSprite;
        }

        tabs[index].panel.SetActive(true);
        tabs[index].button.sprite = activeTabSprite;
        currentindex = index;
    }
    #endregion
}
