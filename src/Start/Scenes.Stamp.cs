/*
 * The weekly attendance stamp (STAMP): the event's manager and web service, and the stamp board
 * with its AttendanceUIGroup - per day a label, the reward picture and text, today's mark and two
 * completion marks; the event period and the countdown to the next stamp; OK (attend) and Close.
 * The button that opens the board sits on the main menu.
 */
using UnityEngine;

public static partial class Scenes
{
    static UIPanel BuildStamp(Transform panels, Transform mainmenu)
    {
        Add<WeekEventManager>("WeekEventManager", null);
        Add<WeekEventService>("WeekEventService", null);

        AttendanceUIGroup group = Add<AttendanceUIGroup>("StampPanel", panels);
        Transform t = group.transform;
        group._attendButton = Button<UIButton>("MainStamp", mainmenu, StringTable.StringId.DailyEvent_Main_Title);
        Text("StampTitle", t, StringTable.StringId.DailyEvent_Main_Title);
        for (int i = 0; i < 7; i++)
        {
            string day = (i + 1).ToString();
            Text("Day" + day, t, StringTable.StringId.DailyEvent_Main_SlotDate_01 + i);
            group._gui_DayReward[i] = Add<PackedSprite>("RewardArt" + day, t);
            group._gui_DayRewardText[i] = Add<SpriteText>("Reward" + day, t);
            group._gui_TodayCheck[i] = Mark("Today" + day, t, "Today");
            group._gui_Complete[2 * i] = Mark("Stamped" + day, t, "Stamped");
            group._gui_Complete[2 * i + 1] = Add<PackedSprite>("StampArt" + day, t).gameObject;
        }
        group._gui_MsgText[0] = Text("StampPeriod", t, StringTable.StringId.DailyEvent_Main_SpeechBubble);
        group._gui_MsgText[1] = Text("StampNextIn", t, StringTable.StringId.DailyEvent_Main_RemainTime);
        group._attendOKButton = Button<UIButton>("StampOK", t, StringTable.StringId.GUI_OK_STRING);
        group._attendCloseButton = Button<UIButton>("StampClose", t, StringTable.StringId.Null);
        return group.gameObject.AddComponent<UIPanel>();
    }
}
