using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Plays the sound effects on a pool of audio sources, one SoundItem each.
/// </summary>
[Serializable]
public class GameSoundMgr : MonoBehaviour {
	
	public static GameSoundMgr instance;
	
	public AudioClip mButtonSound;
	public AudioClip mBuyAndUpgradeSound;
	
	private int SOUND_ITEM_NUM = 4;
	private ArrayList mSoundItemList = new ArrayList();
	
	public virtual void Awake(){
		instance = this;
		for(int i = 0; i < SOUND_ITEM_NUM; i++){
			mSoundItemList.Add(new SoundItem((AudioSource)gameObject.AddComponent(typeof(AudioSource))));
		}
	}
	
	public virtual void PlayButtonSound(){
		PlaySound(mButtonSound);
	}
	
	public virtual void PlayBuyAndUpgrade(){
		PlaySound(mBuyAndUpgradeSound);
	}
	
	/// <summary>
	/// An item is idle again once its clip has ended; with every item busy the sound is dropped.
	/// </summary>
	private void PlaySound(AudioClip clip){
		foreach(SoundItem item in mSoundItemList){
			if(!item.audioSource.isPlaying){
				item.isIdle = true;
			}
			if(item.isIdle){
				item.isIdle = false;
				item.audioSource.clip = clip;
				item.audioSource.Play();
				return;
			}
		}
	}
}
