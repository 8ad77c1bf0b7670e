/*
 * Pairs SD characters for conversations. Talkers are keyed by skin code, and SDTalk updates each
 * record's partner on contact. Each frame, Update looks for mutually matching, interactable pairs
 * and starts their talk. Characters currently talking are tracked by skin code, and while that
 * list is non-empty no new talk starts and SDCharacterAnimation suppresses idle messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SDTalkManager : MonoBehaviourInstance<SDTalkManager>
{
    private Dictionary<int, SDTalkInformation> talkers = new Dictionary<int, SDTalkInformation>();
    private List<SDTalkInformation> activeTalkers = new List<SDTalkInformation>();
    private List<int> talkingCharacters = new List<int>();

    /// <summary>
    /// A second character with the same skin code is not added; the first record is kept.
    /// </summary>
    public void AddTalker(SDCharacter character)
    {
        if (character != null && !talkers.ContainsKey(character.SkinCode))
        {
            talkers.Add(character.SkinCode, new SDTalkInformation(character));
        }
    }

    public void RemoveTalker(int SkinCode)
    {
        if (talkers.ContainsKey(SkinCode))
        {
            talkers.Remove(SkinCode);
        }
    }

    public void RemoveAll()
    {
        talkers.Clear();
        talkingCharacters.Clear();
    }

    public void UpdateTalker(SDTalkInformation info)
    {
        if (talkers.ContainsKey(info.SkinCode))
        {
            talkers[info.SkinCode] = info;
        }
    }

    public SDTalkInformation GetTalker(int SkinCode)
    {
        if (talkers.ContainsKey(SkinCode))
        {
            return talkers[SkinCode];
        }

        return null;
    }

    /// <summary>
    /// Duplicate skin codes are rejected with an error log.
    /// </summary>
    public void AddTalkingCharacter(int SkinCode)
    {
        if (!talkingCharacters.Exists(x => x == SkinCode))
        {
            talkingCharacters.Add(SkinCode);
            AcLogger.DebugBlue("[SDTalkManager.AddTalkingCharacter] AddSkinCode [{0}]", SkinCode);
        }
        else
            AcLogger.LogError("[SDTalkManager.AddTalkingCharacter] SkinCode Error");
    }
    public bool CheckTalkingCharacter(int SkinCode)
    {
        return talkingCharacters.Exists(x => x == SkinCode);
    }
    public bool IsExistTalkingCharacter()
    {
        if (talkingCharacters.Count <= 0)
        { return false; }

        return true;
    }
    public void RemoveTalkingCharacter(int SkinCode)
    {
        if (talkingCharacters.Exists(x => x == SkinCode))
        {
            talkingCharacters.Remove(SkinCode);
            AcLogger.DebugBlue("[SDTalkManager.RemoveTalkingCharacter] RemoveSkinCode [{0}]", SkinCode);
        }
    }

    void Update()
    {
        if (talkers == null && talkers.Count <= 0)
        {
            return;
        }

        // One message number is drawn per frame and shared by every talker started that frame, so
        // both sides of a pair use the same line.
        var random_num = MonoBehaviourInstance<SDCharacterConfig>.inst.RANDOM_TALK_MESSAGE_NUM;

        var keyList = talkers.Values.ToList();

        keyList.ForEach(talker =>
        {
            bool isInteracted = keyList.Exists(MatchPredicate(talker));

            // The talking list only grows after this loop, so every talker that qualifies this
            // frame is collected.
            if (talker.Interactable && isInteracted && !IsExistTalkingCharacter())
            {
                talker.MesseageNumber = random_num;
                activeTalkers.Add(talker);
            }
        });

        if (activeTalkers.Count > 0)
        {
            // Talks start only when at least two talkers qualify. A single candidate is dropped,
            // since the list is cleared either way.
            if (activeTalkers.Count > 1)
            {
                foreach (var item in activeTalkers)
                {
                    SDTalkInformation other = item;
                    // Each started talker becomes non-interactable and stays recorded as talking
                    // until it is removed.
                    other.Interactable = false;
                    item.Talk();
                    UpdateTalker(item);
                    AddTalkingCharacter(other.SkinCode);
                }
            }

            AcLogger.DebugBlue("[SDTalkManager.Update] activeTalkers Count [{0}]", activeTalkers.Count);
            activeTalkers.Clear();
        }
    }
    /// <summary>
    /// Matches when all of these hold: both are active and within 280 x apart; the talker faces the
    /// partner from at least 180 away; each names the other as partner; they face opposite ways;
    /// and the partner is interactable. Example: a talker at x 100 facing right and a partner at x
    /// 300 facing left give dx -200, which is within 280 and at most -180, so it matches. A talker
    /// never matches itself, since dx is then 0.
    /// </summary>
    private Predicate<SDTalkInformation> MatchPredicate(SDTalkInformation talker)
    {
        return match =>
        {
            if (talker == null || match == null)
            {
                return false;
            }
            if (talker.interactDirectionFunc == null || match.interactDirectionFunc == null)
            {
                return false;
            }
            if (!talker.activeSelfFuc() || !match.activeSelfFuc())
            {
                return false;
            }

            float vectorX = talker.currentPostionXFunc() - match.currentPostionXFunc();
            if (Mathf.Abs(vectorX) > 280)
            {
                return false;
            }

            if (talker.interactDirectionFunc() == InteractDirection.RIGHT)
            {
                if (vectorX > -180)
                {
                    return false;
                }
            }
            else
            {
                if (vectorX < 180)
                {
                    return false;
                }
            }

            return match.Interactable && talker.InteractSkinCode == match.SkinCode &&
                talker.SkinCode == match.InteractSkinCode && talker.interactDirectionFunc() != match.interactDirectionFunc();
        };
    }
}
