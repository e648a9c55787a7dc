/*
 * Displays one shop item. SetItemParam copies an ItemParamShop into private fields and calls Show,
 * which fills texts and images and picks the visible labels from the isBought, isClose and
 * openByAds flags. Those flags are public and can be set by other code, so Show must run again
 * after they change for the slot to match. SelectItem passes this slot's countNumber to myShop
 * unless the slot is closed, and ShowRewardedVideo hands off to a GBNHZbtnReward found among the
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
using BraroLia.LANRIDORShop.CustomShop;

namespace BraroLia.LANRIDORShop.ItemsShop {
	public class LANRIDORItemSlot : MonoBehaviour {

		[Header("Slot Param")]
		[SerializeField]
		private Image slotImage;
		[SerializeField]
		private RawImage slotRawImage;

		public GameObject buttonBuyItem;
		public bool isBought = false;
		public bool isClose = false;
		public	bool openByAds;

		[SerializeField]
		private Text discription;
		[SerializeField]
		private Text costText;
		public Text selectText;
		public Text closeText;
		public Text rewardtext;

		[SerializeField]
		private Text titleText;

		[Header("LoadParam")]
		private string titleString;
		private string descriptionText;
		private int cost;

		public int countNumber = 0;
		public LANRIDORItemsShop myShop;

		private Sprite spriteSlot;
		private RenderTexture rendereTextureSlot;

		void Start () {
		}

		void Awake() {
		}
		
		void Update () {
		
		}

		/// <summary>
		/// The incoming openByAds overwrites any earlier value, and Show may then clear it again if
		/// the item is bought.
		/// </summary>
		public void SetItemParam(LANRIDORItemsShop.ItemParamShop itemParam) {
			titleString = itemParam.titleText;
			descriptionText = itemParam.descriptionText;
			cost = itemParam.cost;
			spriteSlot = itemParam.itemSprite;
			openByAds = itemParam.openByAds;
			rendereTextureSlot = itemParam.itemRendereSprite;

			Show();
		}

		public void Show() {
			// A bought item is never shown as unlockable by ads, and clearing the flag here also
			// changes the cost and reward label tests below.
			if (isBought) {
				openByAds = false;
			}

			// The cost is shown only for an item that is not bought, not closed and not
			// ad-unlocked. For example, isBought=false, isClose=false and openByAds=true hides the
			// cost and shows rewardtext instead.
			costText.gameObject.SetActive (!isBought && !isClose && !openByAds);
			closeText.gameObject.SetActive(isClose);
			rewardtext.gameObject.SetActive(openByAds);
			// The select label appears only for an item that is bought and not closed.
			selectText.gameObject.SetActive(!isClose && isBought);
			discription.text = descriptionText;
			costText.text = cost.ToString();
			if (spriteSlot != null){ 
				slotImage.sprite = spriteSlot;
			} else{
				// A null sprite turns the Image component off rather than leaving an empty image.
				// The raw texture below is handled the same way.
				slotImage.enabled = false;
			}
			if (rendereTextureSlot != null){ 
				slotRawImage.texture = rendereTextureSlot;
			} else{
				slotRawImage.enabled = false;
			}
			titleText.text = titleString;
		}

		public void BuyItem() {
		}

		public void ShowRewardedVideo() {
			LANRIDORFlurry.Instance.pSetEventStr("Tap Reward Type " + 1);
			// Both lookups return the first GBNHZbtnReward in this object or its children, so the
			// two calls act on the same component.
			GetComponentInChildren<GBNHZbtnReward>().ShowRewardedVideo();
			GetComponentInChildren<GBNHZbtnReward>().EndLoading();
			LANRIDORFlurry.Instance.pSetEventStr("Reward  Earned Type  " + 1);
		}



		public void SelectItem() {
			// Closed slots ignore selection, and countNumber is how the shop identifies this slot.
			if (!isClose) {
				myShop.TrySelectItem (countNumber);
			}
		}
	}
}
