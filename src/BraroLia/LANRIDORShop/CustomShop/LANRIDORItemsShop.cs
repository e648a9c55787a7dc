using System;
using System.Collections.Generic;
using UnityEngine;
using BraroLia.Localization;
using BraroLia.LANRIDORShop.ItemsShop;

namespace BraroLia.LANRIDORShop.CustomShop {
	/// <summary>
	/// The shop of one kind of look. Owned items are saved under playerPrefsString + index, the
	/// selected one under playerPrefsString + "selected", as PlayerCustomize reads it.
	/// </summary>
	public class LANRIDORItemsShop : MonoBehaviour {

		[Serializable]
		public class ItemParamShop {
			public string titleText;
			public string descriptionText;
			public int cost;
			public Sprite itemSprite;
			public bool openByAds;
			public RenderTexture itemRendereSprite;
		}

		public string playerPrefsString;
		public ItemParamShop[] items;
		public LANRIDORItemSlot slotPrefab;
		public Transform slotsParent;

		private List<LANRIDORItemSlot> slots = new List<LANRIDORItemSlot>();

		void Start () {
			// Item 0 is what PlayerCustomize shows until something else is selected.
			PlayerPrefs.SetInt(playerPrefsString + 0, 1);
			for (int i = 0; i < items.Length; i++) {
				LANRIDORItemSlot slot = Instantiate(slotPrefab);
				slot.transform.SetParent(slotsParent);
				slot.name = playerPrefsString + i;
				slot.countNumber = i;
				slot.myShop = this;
				slot.isBought = PlayerPrefs.GetInt(playerPrefsString + i, 0) == 1;
				int index = i;
				slot.GetComponentInChildren<GBNHZbtnReward>().onShow.AddListener(() => SetBought(index));
				slot.SetItemParam(items[i]);
				slots.Add(slot);
			}
		}

		void SetBought(int index) {
			PlayerPrefs.SetInt(playerPrefsString + index, 1);
			slots[index].isBought = true;
			slots[index].Show();
		}

		/// <summary>
		/// An owned item is selected. One opened by ads waits for its video. Any other is bought
		/// when the money covers it; else NO_MONEY and nothing changes.
		/// </summary>
		public void TrySelectItem(int index) {
			if (!slots[index].isBought) {
				if (items[index].openByAds) {
					return;
				}
				float money = LANRIDORVariables.Instance.GetVariable("%MONEY%");
				if (money < items[index].cost) {
					LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
					return;
				}
				LANRIDORVariables.Instance.SaveVariable("%MONEY%", money - items[index].cost);
				SetBought(index);
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.BUY);
			}
			PlayerPrefs.SetInt(playerPrefsString + "selected", index);
			LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);
		}
	}
}
