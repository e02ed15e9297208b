/*
 * Swaps an object's look per season using seasonEffect, indexed by the integer value of
 * GSeason.ESeason. OnEnable registers with GSeason, hides the switch objects of those among the
 * first four entries that use object swapping, and applies the current season. ApplySeason acts
 * only when the season differs from lastSeason. It either turns the previous entry's object off
 * and the new one on, or changes this object's active state, sprite colour, sprite and audio clip.
 * lastSeason is what makes repeated calls for the same season do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class SeasonSwitch : MonoBehaviour {

    public EffectBySeason[] seasonEffect;
    private GSeason.ESeason lastSeason = GSeason.ESeason.Autumn;

    void OnEnable()
    {
        GSeason.Instance.ReferenceObject(this);

        // Forces a difference, so the ApplySeason call below applies the current season even when
        // it matches the stored one.
        if (lastSeason == GSeason.Instance.CurrentSeason)
        {
            lastSeason = (GSeason.ESeason)((int)lastSeason+1);
        }

        if (seasonEffect == null)
        {
            return;
        }

        // Assumes at least four entries; with fewer, the indexing throws.
        for (int i = 0; i < 4; i++)
        {
            if (seasonEffect[i].pNewGameObject == false)
            {
                seasonEffect[i].switchGameObject.SetActive(false);
            }
        }

        ApplySeason(GSeason.Instance.CurrentSeason);
    }

    public void ApplySeason(GSeason.ESeason nSeason)
    {
        if (nSeason != lastSeason)
        {
            EffectBySeason newEff = seasonEffect[(int)nSeason];
            if (newEff.pNewGameObject == false)
            {
                // Guards against lastSeason lying past the end of the array, which the +1 bump in
                // OnEnable can produce.
                if (seasonEffect.Length > (int)lastSeason)
                {
                    if (seasonEffect[(int)lastSeason].switchGameObject != null)
                    {
                        seasonEffect[(int)lastSeason].switchGameObject.SetActive(false);
                        Debug.Log("Disable " + seasonEffect[(int)lastSeason].switchGameObject.name + " during " + lastSeason);
                    }
                }
                if (newEff.switchGameObject != null)
                {
                    newEff.switchGameObject.SetActive(true);
                }
                lastSeason = nSeason;
            }
            else
            {
                // Runs before the other changes. With isEnable false, this object is deactivated
                // but still receives its colour, sprite and clip.
                ApplyEnable(newEff.isEnable);
                if (newEff.switchColor)
                {
                    ApplyColor(newEff.pNewColor);
                }

                if (newEff.switchSprite)
                {
                    ApplySprite(newEff.pNewSprite);
                }

                if (newEff.pNewSound)
                {
                    ApplyAudioSource(newEff.switchAudio);
                }

                lastSeason = nSeason;
            }
        }
    }

    void ApplySprite(Sprite pNewSprite)
    {
        SpriteRenderer oSprite = this.gameObject.GetComponent<SpriteRenderer>();
        if (oSprite != null)
        {
            oSprite.sprite = pNewSprite;
        }
        else
        {
            Debug.LogWarning("SpriteRenderer not found in " + this.name);
        }
    }
    /// <summary>
    /// Only replaces the clip and does not play it. A missing AudioSource is skipped without a
    /// warning.
    /// </summary>
    void ApplyAudioSource(AudioClip pNewAudioSource)
    {
        AudioSource oAudioSource = this.gameObject.GetComponent<AudioSource>();
        if (oAudioSource != null)
        {
            oAudioSource.clip = pNewAudioSource;
        }
    }

    void ApplyColor(Color pNewColor)
    {
        SpriteRenderer oSprite = this.gameObject.GetComponent<SpriteRenderer>();
        if (oSprite != null)
        {
            oSprite.color = pNewColor;
        }
        else
        {
            Debug.LogWarning("SpriteRenderer not found in " + this.name);
        }
    }

    void ApplyEnable(bool pEnable)
    {
        this.gameObject.SetActive(pEnable);
    }
}
