/*
 * Coin shop buttons: one sends index-1 to the Java purchase, so index 1 becomes "0"; the other
 * grants coins by a fixed id.
 */
using System;
using UnityEngine;
[Serializable]
public class ShopBtnFunc : MonoBehaviour {
	
	public int coinNum;
	public int index;
	
	//调用java中物理购买函数
	public virtual void OnBuyCoinClick(){
		GameProcsCtl.BuyCoinClick(index-1);
	}
	
	//先在pc上添加硬币
	public virtual void OnBuyTest(){
		GameMgr.instance.BuyCoin("xrunner5");
		
	}
}
