/*
 * Prepares the dialogue lines for seven levels: Start fills each fixed-size array with LevelTalk
 * objects, then SetChinese gives each a talker key and text looked up through Localization.
 * Anything reading these arrays before Start has run sees null entries. The text is looked up
 * once, so entries keep whatever Localization returned at that moment.
 */
using UnityEngine;

public class TalkContent : MonoBehaviour {
    /// <summary>
    /// Array sizes fix the number of lines per level, 17 in total; adding a line means growing the
    /// array here and filling it in both Start and SetChinese.
    /// </summary>
    public LevelTalk[] level_0 = new LevelTalk[3];
    public LevelTalk[] level_1 = new LevelTalk[2];
    public LevelTalk[] level_2 = new LevelTalk[3];
    public LevelTalk[] level_3 = new LevelTalk[2];
    public LevelTalk[] level_4 = new LevelTalk[2];
    public LevelTalk[] level_5 = new LevelTalk[2];
    public LevelTalk[] level_6 = new LevelTalk[3];


    /// <summary>
    /// One dialogue line; both fields start empty rather than null.
    /// </summary>
    public class LevelTalk
    {
        public string talker = string.Empty;
        public string content = string.Empty;
    }

	// Use this for initialization
	void Start () {
        // The arrays hold null references until each slot gets its own object here.
        level_0[0] = new LevelTalk();
        level_0[1] = new LevelTalk();
        level_0[2] = new LevelTalk();

        level_1[0] = new LevelTalk();
        level_1[1] = new LevelTalk();

        level_2[0] = new LevelTalk();
        level_2[1] = new LevelTalk();
        level_2[2] = new LevelTalk();

        level_3[0] = new LevelTalk();
        level_3[1] = new LevelTalk();

        level_4[0] = new LevelTalk();
        level_4[1] = new LevelTalk();

        level_5[0] = new LevelTalk();
        level_5[1] = new LevelTalk();

        level_6[0] = new LevelTalk();
        level_6[1] = new LevelTalk();
        level_6[2] = new LevelTalk();

        SetChinese();
	}

    void SetChinese()
    {
        // Content keys are "lt" followed by the level digit and line index, so level_2[1] uses
        // lt21; Localization.instance must already exist when this runs.
        level_0[0].talker = "level_session_emirate";
        level_0[0].content = Localization.instance.Get("lt00");

        level_0[1].talker = "level_session_emirate";
        level_0[1].content = Localization.instance.Get("lt01");

        level_0[2].talker = "level_session_emirate";
        level_0[2].content = Localization.instance.Get("lt02");

        // Only this line and level_5[0] use a talker other than level_session_emirate.
        level_1[0].talker = "level_session_1_boss1";
        level_1[0].content = Localization.instance.Get("lt10");

        level_1[1].talker = "level_session_emirate";
        level_1[1].content = Localization.instance.Get("lt11");

        level_2[0].talker = "level_session_emirate";
        level_2[0].content = Localization.instance.Get("lt20");

        level_2[1].talker = "level_session_emirate";
        level_2[1].content = Localization.instance.Get("lt21");

        level_2[2].talker = "level_session_emirate";
        level_2[2].content = Localization.instance.Get("lt22");

        level_3[0].talker = "level_session_emirate";
        level_3[0].content = Localization.instance.Get("lt30");

        level_3[1].talker = "level_session_emirate";
        level_3[1].content = Localization.instance.Get("lt31");

        level_4[0].talker = "level_session_emirate";
        level_4[0].content = Localization.instance.Get("lt40");

        level_4[1].talker = "level_session_emirate";
        level_4[1].content = Localization.instance.Get("lt41");

        level_5[0].talker = "level_session_1_boss101";
        level_5[0].content = Localization.instance.Get("lt50");

        level_5[1].talker = "level_session_emirate";
        level_5[1].content = Localization.instance.Get("lt51");

        level_6[0].talker = "level_session_emirate";
        level_6[0].content = Localization.instance.Get("lt60");

        level_6[1].talker = "level_session_emirate";
        level_6[1].content = Localization.instance.Get("lt61");

        level_6[2].talker = "level_session_emirate";
        level_6[2].content = Localization.instance.Get("lt62");
    }
}
