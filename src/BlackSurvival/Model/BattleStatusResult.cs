using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 게임 종료 시 모든 실험체의 결과
    public class BattleStatusResult
    {
        public List<FieldCharacterStatus> fieldCharacterStatus;
    }
}
