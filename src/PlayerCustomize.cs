/*
 * Applies the player's saved cosmetic choices for hair, skis, suit and the location's skybox and
 * fog. Each item reads its selected index from PlayerPrefs and pushes the matching object or
 * material into the scene. Start fills the list with the four serialized items when the list is
 * empty and then applies them. The same pass reruns on every BUY or UPDATE_GUI event.
 */
using System;
using System.Collections.Generic;
using BraroLia;
using UnityEngine;
using Random = System.Random;

public class PlayerCustomize : MonoBehaviour
{
    [Serializable]
    public class CustomizeItemBase
    {
        public string playerPrefsString;

        public virtual void ApplyParam()
        {
            
        }

        /// <summary>
        /// Read from PlayerPrefs on every access, under playerPrefsString followed by "selected"
        /// and defaulting to 0, so a newly stored choice shows up on the next apply.
        /// </summary>
        public int Value
        {
            get
            {
                return PlayerPrefs.GetInt(playerPrefsString + "selected", 0);
            }
        }
    }

    [Serializable]
    public class CustomizeItemHair : CustomizeItemBase
    {
        public GameObject[] gameObjectsItems;

        /// <summary>
        /// Enables only the object at the selected index; an index beyond the array hides every
        /// hair object.
        /// </summary>
        public override void ApplyParam()
        {
            for (var i = 0; i < gameObjectsItems.Length; i++)
            {
                gameObjectsItems[i].SetActive(i == Value);  
            }
        }
    }

    [Serializable]
    public class CustomizeItemSkis : CustomizeItemBase
    {
        public Material[] materialsItem;
        public GameObject targetObj1;
        public GameObject targetObj2;

        /// <summary>
        /// Both ski renderers get the same material, and the selected index must fall within
        /// materialsItem.
        /// </summary>
        public override void ApplyParam()
        {
            targetObj1.GetComponent<MeshRenderer>().material = materialsItem[Value];
            targetObj2.GetComponent<MeshRenderer>().material = materialsItem[Value];
        }
    }
    
    [Serializable]
    public class CustomizeItemLocation : CustomizeItemBase
    {
        public Material[] materialsItem;
        public Color[] colors;

        /// <summary>
        /// materialsItem and colors share one index, so both arrays need an entry for each
        /// selectable location.
        /// </summary>
        public override void ApplyParam()
        {
            RenderSettings.skybox = materialsItem[Value];
            RenderSettings.fogColor = colors[Value];   
        }
    }
    
    [Serializable]
    public class CustomizeItemSuit : CustomizeItemBase
    {
        public Material[] materialsItem;
        public GameObject targetObj1;

        public override void ApplyParam()
        {
            targetObj1.GetComponent<SkinnedMeshRenderer>().material = materialsItem[Value];
        }
    }    
    
    private Material[] hairMaterial;
    private GameObject hairModel;
    private Material[] suitMaterial;
    private GameObject suitModel;

    private int currentHair;
    private int currentSuit;

    [SerializeField]
    private CustomizeItemHair customizeItemHair;
    [SerializeField]
    private CustomizeItemLocation customizeItemLocation;
    [SerializeField]
    private CustomizeItemSkis customizeItemSkis;
    [SerializeField]
    private CustomizeItemSuit customizeItemSuit;

    [SerializeField]
    public List<CustomizeItemBase> customizeItems = new List<CustomizeItemBase>();

    void Awake ()
    {
    }
    void Start ()
    {
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, Show);
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.UPDATE_GUI, Show);
        // A list that already holds items is used as is; only an empty list receives the four
        // default items.
        if (customizeItems.Count == 0)
        {
            customizeItems.Add(customizeItemHair);
            customizeItems.Add(customizeItemLocation);
            customizeItems.Add(customizeItemSkis);
            customizeItems.Add(customizeItemSuit);
        }
        Show();
    }

    public void OnDestroy()
    {
        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.BUY, Show);
        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.UPDATE_GUI, Show);
    }

    private void Show ()
    {
        // Applies the items in list order, each one overriding only the scene state it owns.
        foreach (var cItem in customizeItems)
        {
            cItem.ApplyParam();
        }
    }

    void Update()
    {
    }


}
