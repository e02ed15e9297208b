using UnityEngine;
using System;

/// <summary>
/// What one season does to a SeasonSwitch: either swap to another GameObject, or change the
/// object's own active state, colour, sprite and sound.
/// </summary>
[Serializable]
public class EffectBySeason
{
	[Tooltip("false : on active switchGameObject pour cette saison")]
	public bool pNewGameObject;
	public GameObject switchGameObject;

	public bool isEnable = true;

	public bool switchColor;
	public Color pNewColor = Color.white;

	public bool switchSprite;
	public Sprite pNewSprite;

	public bool pNewSound;
	public AudioClip switchAudio;
}
