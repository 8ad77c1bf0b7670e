/*
 * Describes one of the user's skins: whether it is owned, which class it belongs to, and its
 * enable type and time.
 */
using System;

namespace BlackSurvival.Model
{
    // 유저의 실험체 스킨
    public class CharacterSkin
    {
        public int characterSkinType;
        public int characterClass;
        public int parentSkin;
        public bool owned;
        public bool activeLive2D;
        public SkinEnableType skinEnableType;
        public DateTime enableDtm;

        public bool IsSameChracter(int characterClass)
        {
            return this.characterClass == characterClass;
        }
    }
}
