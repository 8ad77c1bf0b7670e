/*
 * Shows short text tags for fight effects in a fixed pool of SimpleEventTag slots and plays a
 * matching sound effect. Push uses the first tag that is not showing. When every tag is busy, it
 * overwrites the tag after the last one used, wrapping to zero. Enabling the component clears
 * every tag and resets that index.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class SimpleEventEffectUI : MonoBehaviour
{
    public List<SimpleEventTag> tags;
    /// <summary>
    /// Index of the tag used most recently; -1 makes the first wrap-around push land on index 0.
    /// </summary>
    private int lastShowingIdx = -1;

    void OnEnable()
    {
        Clear();
    }

    private void OnDisable()
    {

    }

    public void Clear()
    {
        lastShowingIdx = -1;
        tags.ForEach(tag =>
        {
            tag.Clear();
        });        
    }

    public void Push(FightAddtionalEffect addtionalEffect)
    {
        if (addtionalEffect.IsViewSimpleTag())
        {
            // The sound plays for every effect that gets a tag, before a slot is chosen.
            PlaySound(addtionalEffect);

            if (!tags.Exists(x => !x.IsShowing)) //모두 Show 중이라면
            {
                // Example: with three tags all showing and index 2 last used, the index becomes 3,
                // wraps to 0, and tag 0 is replaced.
                lastShowingIdx++;
                if (lastShowingIdx >= tags.Count)
                {
                    lastShowingIdx = 0;
                }
                tags[lastShowingIdx].Show(addtionalEffect);
            }
            else
            {
                for (var i = 0; i < tags.Count; i++)
                {
                    if (!tags[i].IsShowing)
                    {
                        lastShowingIdx = i;
                        tags[i].Show(addtionalEffect);
                        return;
                    }
                }
            }
        }
    }

    public void PlaySound(FightAddtionalEffect _event)
    {
        // Effects not listed below keep NONE, which is still passed to PlayFx.
        AcE_SOUND_FX_TYPE type = AcE_SOUND_FX_TYPE.NONE;

        switch (_event)
        {
            case FightAddtionalEffect.WOUND_HEAD:
            case FightAddtionalEffect.WOUND_ARM:
            case FightAddtionalEffect.WOUND_CHEST:
            case FightAddtionalEffect.WOUND_LEG:
                type = AcE_SOUND_FX_TYPE.EFFECT_WOUNDED;
                break;
            case FightAddtionalEffect.COMPLETE_BROKEN:
                type = AcE_SOUND_FX_TYPE.EFFECT_BROKEN;
                break;
            case FightAddtionalEffect.HALF_BROKEN:
                type = AcE_SOUND_FX_TYPE.EFFECT_HALFBROKEN;
                break;
            default:
                break;
        }

        AcSingleton<AcSoundManager>.Instance.PlayFx(type);
    }
}
