/*
 * Builds localized action-log lines for passive and field skill results. MakeFieldSkillLog and
 * MakeDetectionLog fill an ActionLog_Param whose eight slots line up with the placeholders {0} to
 * {7} of a localized template. They then build a key from the skill id and a SkillResultType. A
 * line is either sent straight to the event manager or buffered through addUseSkillLog under a
 * FlushActionLogSequence. Only the first buffered line for each sequence is kept, and FlushAll
 * joins the buffered lines into one log entry and clears the buffer.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using System.Linq;
using System.Text;

public class ActionLog_Param
{
    public object param0;
    public object param1;
    public object param2;
    public object param3;
    public object param4;
    public object param5;
    public object param6;
    public object param7;
    List<object> temp = new List<object>();

    public ActionLog_Param()
    {
        // Slots that a caller never sets format as empty text.
        param0 = string.Empty;
        param1 = string.Empty;
        param2 = string.Empty;
        param3 = string.Empty;
        param4 = string.Empty;
        param5 = string.Empty;
        param6 = string.Empty;
        param7 = string.Empty;
    }

    /// <summary>
    /// Returns a fresh eight-element array on each call, with slot n at index n, for use as
    /// string.Format arguments; the reused list avoids a new list each time.
    /// </summary>
    public object[] GetParams()
    {
        temp.Clear();
        temp.Add(param0);
        temp.Add(param1);
        temp.Add(param2);
        temp.Add(param3);
        temp.Add(param4);
        temp.Add(param5);
        temp.Add(param6);
        temp.Add(param7);
        return temp.ToArray();
    }
}

public class PassiveAndFieldSkillActionLogger
{
    /// <summary>
    /// Holds at most one formatted line for each sequence between calls to FlushAll.
    /// </summary>
    private Dictionary<FlushActionLogSequence, string> actionLogs;

    public PassiveAndFieldSkillActionLogger()
    {
        actionLogs = new Dictionary<FlushActionLogSequence, string>();
    }

    public void addUseSkillLog(FlushActionLogSequence seq, string key, params object[] param)
    {
        string s = string.Empty;

        // First write wins: once a sequence holds a line, later calls for it are ignored until
        // FlushAll clears the buffer.
        if (!actionLogs.ContainsKey(seq) || actionLogs[seq] == null)
        {
            // For example, UseField with key "12_Success" looks up
            // "actionlog/skill_field/12_Success". When that key is missing, the generic
            // field-skill text is used instead.
            string path = seq == FlushActionLogSequence.UsePassive ? "skill_passive" : "skill_field";
            s = LocalizationDB.IgnoreDynamic(string.Format("actionlog/{0}/{1}", path, key));
            if (string.IsNullOrEmpty(s))
            {
                s = LocalizationDB.Dynamic("actionlog/skill_field");
            }

            string str = ActionLog.MakeLogColor(ColorType.Normal, string.Format(s, param));
            actionLogs[seq] = str;
        }
    }

    public void MakeFieldSkillLog(UseFieldSkillResult result, int activeSkillId, bool isRobotInstalled = true)
    {
        string path = string.Empty;
        ActionLog_Param param = new ActionLog_Param();
        StringBuilder sb;
        FlushActionLogSequence seq = FlushActionLogSequence.UseField;
        SkillData skillData = GameDB.skill.Find(activeSkillId);

        param.param0 = skillData.GetName();

        int uiSkillId = skillData.UISkillId;

        //1. skill_field_??? 의 type을 구해서 addUseSkillLog 호출
        if (result.openMap || result.trapExists || result.fieldSkillResult)
        {
            // 타입을 구하기 위해...
            if (result.enemyInformations != null && result.enemyInformations.Count == 0)
            {
                path = string.Format("{0}_{1}", uiSkillId, SkillResultType.Failed);
            }
            else
            {
                path = string.Format("{0}_{1}", uiSkillId, SkillResultType.Success);
            }
        }
        else
        {
            path = string.Format("{0}_{1}", uiSkillId, SkillResultType.Failed);
        }

        //2. param 구하기
        if (result.trapList != null && result.trapList.Count > 0)
        {
            StringBuilder sbTrap = new StringBuilder();

            for (int i = 0; i < result.trapList.Count; i++)
            {
                ItemData trapItem = GameDB.item.Find(result.trapList[i]);

                if (i == 0)
                {
                    sbTrap.Append(trapItem.GetItemColorName());
                }
                else
                {
                    sbTrap.Append(", " + trapItem.GetItemColorName());
                }
            }

            param.param2 = sbTrap.ToString();
        }
        else if (result.superEyeResult != null && result.superEyeResult.Count > 0)
        {
            sb = new StringBuilder();
            int listCount = result.superEyeResult.Count;

            foreach (int fieldType in result.superEyeResult.Values)
            {
                // Counting down leaves out the comma after the last name: three entries give
                // "A,B,C". These names are separated by "," with no space, while trap names use ",
                // ".
                listCount--;
                sb.Append(GameDB.fieldType.GetFieldName(fieldType));
                if (listCount != 0) sb.Append(",");
            }
            param.param3 = sb.ToString();
        }
        else if (result.enemyInformations != null)
        {
            param.param6 = result.enemyCount;
        }
        else
        {
            param.param3 = Ingame.inst.player.CurrentfieldData.Name;
        }

        // Sets {3} to empty text when the field name came back null.
        if (param.param3 == null)
        {
            AcLogger.LogWarning("BattleActionLogger.UseSkillLog :: fieldData is null");
            param.param3 = string.Empty;
        }

        // A template written for this exact UI skill id takes precedence over the generic
        // result-type text.
        string temp = LocalizationDB.IgnoreDynamic(string.Format("actionlog/skill_field/{0}", uiSkillId));

        // 특수 컨트롤은 전용 로그로 쌓는다.
        if (result.skillStatus.skillId == 2509)
        {
            sb = new StringBuilder();
            param.param7 = string.Empty;

            for (int i = 0; i < result.fieldType.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append("[EE82EE]");
                sb.Append(LocalizationDB.FieldName(result.fieldType[i]));
                sb.Append("[-]");
            }

            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, string.Format(temp, sb.ToString()), "");
        }
        else
        {
            if (!string.IsNullOrEmpty(temp))
            {
                // Sent at once, so this path never goes through the buffer or FlushAll.
                Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, string.Format(temp, param.GetParams()), "");
            }
            else
            {
                // The postfix increment passes the current UseField value; the change to the local
                // is not used afterwards.
                addUseSkillLog(seq++, path, param.GetParams());
            }
        }
    }

    //실시간으로 감지될 경우에는 아래 메서드가 호출됨
    public void MakeDetectionLog(EnemyInformationNoti enemyInformationNoti, SkillData data)
    {
        ActionLog_Param param = new ActionLog_Param();
        // Keys here use skillData.id, whereas MakeFieldSkillLog uses UISkillId.
        SkillData skillData = data;
        string path = string.Empty;
        FlushActionLogSequence seq = FlushActionLogSequence.UseField;

        param.param0 = data.GetName();

        if (enemyInformationNoti.enemyInformation != null)
        {
            param.param1 = enemyInformationNoti.enemyInformation.userNickname;
            path = string.Format("{0}_{1}", skillData.id, SkillResultType.Ended);
            param.param3 = Ingame.inst.player.CurrentfieldData.Name;
            addUseSkillLog(seq, path, param.GetParams());
            return;
        }
        else if (enemyInformationNoti.enemyInformations != null && enemyInformationNoti.enemyInformations.Count > 0)
        {
            param.param6 = enemyInformationNoti.enemyInformations.Count;
            path = string.Format("{0}_{1}", skillData.id, SkillResultType.Success);
        }
        else
        {
            path = string.Format("{0}_{1}", skillData.id, SkillResultType.Failed);
        }

        param.param3 = Ingame.inst.player.CurrentfieldData.Name;
        // Every case buffers under UseField, so nothing is added if a UseField line is already
        // waiting to be flushed.
        addUseSkillLog(seq, path, param.GetParams());
    }

    public void FlushAll()
    {
        if (actionLogs == null || actionLogs.Count == 0) return;

        string str = null;
        List<string> list = new List<string>();
        StringBuilder sb = new StringBuilder();

        // Values follow the dictionary's enumeration order, and empty lines are skipped.
        List<string> temp = actionLogs.Values.ToList();

        for (int i = 0, cnt = temp != null ? temp.Count : 0; i < cnt; ++i)
        {
            str = temp[i];
            if (!string.IsNullOrEmpty(str))
            {
                if (i == 0)
                {
                    sb.Append(str);
                }
                else
                {
                    sb.Append('\n' + str);
                }
            }
        }

        // All buffered lines are sent as a single newline-separated log entry.
        list.Add(sb.ToString());

        for (int i = 0, cnt = list != null ? list.Count : 0; i < cnt; ++i)
        {
            if (list[i] != null)
            {
                Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, list[i], "");
            }
        }

        // Clearing the buffer lets addUseSkillLog accept new lines for every sequence again.
        actionLogs.Clear();
    }
}
