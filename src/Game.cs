using UnityEngine;
using Soomla.Store;
using Soomla.Store.Example;

public class Game : MonoBehaviour {

	void Start () {
		new ExampleEventHandler();
		StoreController.Initialize(new MGBAssets());
		PurchaseFinished();
	}

	// Once "No Ads" is bought the scrolling ads go: at start, and at once when a purchase ends.
	public void PurchaseFinished()
	{
		if (GameSettings.Instance.Pro())
		{
			GameObject.Find("ScrollingAdds").GetComponent<ScrollingAdds>().enabled = false;
		}
	}
}
