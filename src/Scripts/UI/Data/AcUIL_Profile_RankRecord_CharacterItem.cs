using System;
using UnityEngine;

/// <summary>
/// 프로필 랭크 기록의 실험체 한 줄: (초상, 이름, 시즌 전적)을 받아 같은 프리팹의 CharacterRecordItem 에 전적을 채운다.
/// </summary>
public class AcUIL_Profile_RankRecord_CharacterItem : AcUIScrollViewItem
{
    private CharacterRecordItem _record;
    private UITexture _characterTexture;
    private UILabel _nameLabel;

    protected override void _Init()
    {
        _record = GetComponent<CharacterRecordItem>();
        AcGameObject.FindComponent(gameObject, "Image", ref _characterTexture);
        AcGameObject.FindComponent(gameObject, "NameLabel", ref _nameLabel);
    }

    public override void SetData(object data)
    {
        var row = data as Tuple<Texture, string, BattleRecordDetail>;
        if (row == null)
            return;

        _record.SetCharacterRecordItem(row.Item3);
        _characterTexture.mainTexture = row.Item1;
        _nameLabel.text = row.Item2;
    }
}
