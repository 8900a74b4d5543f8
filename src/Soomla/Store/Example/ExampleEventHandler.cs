/*
 * Connects store events to the game. A completed purchase with a known item id either turns on pro
 * through the GameSettings singleton or adds SaveMe credits. Completed, cancelled and failed
 * purchases each call PurchaseFinished on the object named Game. Each instance subscribes again,
 * so constructing two runs every handler twice.
 */
namespace Soomla.Store.Example
{
	using UnityEngine;
	public class ExampleEventHandler {

		public ExampleEventHandler() {
			StoreEvents.OnMarketPurchase 			+= onMarketPurchase;
			StoreEvents.OnMarketRefund				+= onMarketRefund;
			StoreEvents.OnItemPurchased				+= onItemPurchased;
			StoreEvents.OnGoodEquipped				+= onGoodEquipped;
			StoreEvents.OnGoodUnEquipped			+= onGoodUnequipped;
			StoreEvents.OnGoodUpgrade				+= onGoodUpgrade;
			StoreEvents.OnBillingSupported			+= onBillingSupported;
			StoreEvents.OnBillingNotSupported		+= onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted		+= onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted		+= onItemPurchaseStarted;
			StoreEvents.OnUnexpectedErrorInStore	+= onUnexpectedErrorInStore;
			StoreEvents.OnMarketPurchaseCancelled	+= onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted+= onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished+= onRestoreTransactionsFinished;
			StoreEvents.OnIabServiceStarted			+= onIabServiceStarted;
			StoreEvents.OnIabServiceStopped			+= onIabServiceStopped;

		}


		/// <summary>
		/// These forward to GameSettings, so holders of this handler can read the SaveMe count and
		/// the pro state.
		/// </summary>
		public int SaveMe()
		{
			return GameSettings.Instance.SaveMe();
		}

		public bool Pro()
		{
			return GameSettings.Instance.Pro();
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, string payload, string orderId)
		{

		}
		public void onMarketRefund(PurchasableVirtualItem pvi)
		{

		}

		public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
		{
			Debug.Log("ShopTest onItemPurchased - " + pvi.ItemId);

			// The ids match the MGBAssets constants. The three packs add 5, 15 and 150, the same
			// amounts the currency packs declare.
			if(pvi.ItemId.Equals("basketballthreepointhoopsnoads"))
			{
				GameSettings.Instance.SetPro();
			}

			if(pvi.ItemId.Equals("basketballthreepointhoopssaveme1"))
			{
				GameSettings.Instance.AddSaveMe(5);
			}

			if(pvi.ItemId.Equals("basketballthreepointhoopssaveme2"))
			{
				GameSettings.Instance.AddSaveMe(15);
			}

			if(pvi.ItemId.Equals("basketballthreepointhoopssaveme3"))
			{
				GameSettings.Instance.AddSaveMe(150);
			}

			// GameObject.Find returns null when no active object is named Game, and the check
			// skips the call in that case.
			GameObject gameObj = GameObject.Find("Game");
			if(gameObj!= null)
			{
				gameObj.GetComponent<Game>().PurchaseFinished();
			}
		}

		public void onGoodEquipped(EquippableVG good)
		{

		}
		public void onGoodUnequipped(EquippableVG good)
		{
		}
		public void onGoodUpgrade(VirtualGood good,  UpgradeVG currentUpgrade)
		{
		}
		public void onBillingSupported()
		{

		}
		public void onBillingNotSupported()
		{

		}
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
		{

		}
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
		{


		}
		/// <summary>
		/// A cancelled purchase ends the same way as a completed one, but grants nothing.
		/// </summary>
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
		{
			GameObject gameObj = GameObject.Find("Game");
			if(gameObj!= null)
			{
				gameObj.GetComponent<Game>().PurchaseFinished();
			}
		}
		/// <summary>
		/// A store error is handled like a cancellation.
		/// </summary>
		public void onUnexpectedErrorInStore(string message)
		{
			GameObject gameObj = GameObject.Find("Game");
			if(gameObj!= null)
			{
				gameObj.GetComponent<Game>().PurchaseFinished();
			}
		}
		public void onRestoreTransactionsStarted()
		{

		}
		public void onRestoreTransactionsFinished(bool success)
		{

		}
		public void onIabServiceStarted()
		{

		}
		public void onIabServiceStopped()
		{

		}
	}
}
