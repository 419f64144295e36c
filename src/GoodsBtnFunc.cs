/*
 * Buys the store item id. If the purchase is refused, it opens the coin shop; on success, it
 * refreshes the coins and that item's slot and reports the purchase.
 */
using System;
using UnityEngine;
[Serializable]
public class GoodsBtnFunc : MonoBehaviour {
	
	public int index;
	
	public string id;
	
	public UIStoreCtl mStoreCtl;

	public UIShopCtl mShopCtl;
	
	public virtual void OnGoodsClick(){
		
		if(!PlayerDataMgr.Instance().BuyGoods(id))
		{
			GameSoundMgr.instance.PlayButtonSound();
			mShopCtl.PanelShopShow();
		}else{
			GameSoundMgr.instance.PlayBuyAndUpgrade();
			mStoreCtl.UpdateCoin();
			mStoreCtl.UpdateOneGood(index);
			
			FlurryMgr.StoreItem(index);
		}
		
	}
}
