/*
 * Pairs an AudioSource with an idle flag, which starts as true.
 */
using System;
using UnityEngine;
//內建音效
[Serializable]
public class SoundItem{
	public bool isIdle;
	public AudioSource audioSource;
	public SoundItem(AudioSource source){
		this.audioSource = source;
		this.isIdle = true;
	}
}
