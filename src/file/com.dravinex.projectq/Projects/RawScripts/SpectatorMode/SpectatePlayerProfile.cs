/*
 * Fills the profile widgets from the spectator context's current player. It returns without
 * changes when the singleton, the context or the current player is missing. Each call rewrites the
 * nickname, stance, level, offence, defence, health, stamina and mastery.
 */
using UnityEngine;
using BlackSurvival.Model;

public class SpectatePlayerProfile : MonoBehaviour
{
    public UISprite stanceMark;
    public UILabel nicknameLabel;
    public UIProgressBar expBar;
    public UILabel levelLabel;

    public UILabel offenceLabel;
    public UILabel defenceLabel;

    public SpectatePlayerLifeBar hpBar;
    public SpectatePlayerLifeBar stBar;

    public MasteryBox masteryBox;

    public void UpdateStat()
    {
        if (Spectator.inst == null)
            return;

        if (Spectator.inst.context == null)
            return;

        var player = Spectator.inst.context.current;
        if (player == null)
            return;

        // 누구꺼인지는 외부에서
        this.nicknameLabel.text = player.userNickname;
        this.stanceMark.spriteName = player.characterStance.GetSpriteName();

        // The experience bar is set to zero here rather than from player data.
        this.expBar.value = 0;
        this.levelLabel.text = player.characterAbility.level.ToString();

        // Offence and defence are floored, so 15.8 shows 15.
        this.offenceLabel.text = Mathf.FloorToInt(player.CharacterOffence).ToString();
        this.defenceLabel.text = Mathf.FloorToInt(player.CharacterDefence).ToString();

        this.hpBar.UpdateBar(player.characterAbility.health, player.characterAbility.maxHealth);
        this.stBar.UpdateBar(player.characterAbility.stamina, player.characterAbility.maxStamina);

        // Mastery uses the player's familiarity with the currently equipped weapon type.
        this.masteryBox.UpdateMastery(
            player.veteranGrade,
            player.weaponType,
            player.GetFamiliarity(player.weaponType),
            player.userNum);
    }
}
