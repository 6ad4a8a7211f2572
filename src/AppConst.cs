using UnityEngine;

public class AppConst
{
    public static int m_missionsMax = 20;

    /// <summary>
    /// Main colour and button colour of the menu, picked by a mission's colour index.
    /// </summary>
    public static MissionColorStr[] m_missionColorData = new MissionColorStr[] {
        new MissionColorStr(new Color(0.33f, 0.75f, 0.93f), new Color(0.18f, 0.52f, 0.80f)),
        new MissionColorStr(new Color(0.98f, 0.62f, 0.35f), new Color(0.90f, 0.40f, 0.20f)),
        new MissionColorStr(new Color(0.55f, 0.85f, 0.45f), new Color(0.30f, 0.65f, 0.25f)),
        new MissionColorStr(new Color(0.80f, 0.55f, 0.90f), new Color(0.58f, 0.33f, 0.75f)),
        new MissionColorStr(new Color(0.95f, 0.45f, 0.55f), new Color(0.80f, 0.25f, 0.35f))
    };

    /// <summary>
    /// Skins 1..15; index 0 is unused.
    /// </summary>
    public static string[] m_skinNames = new string[] { "",
        "经典", "红色", "蓝色", "绿色", "黄色", "紫色", "橙色", "粉色",
        "黑色", "白色", "忍者", "骑士", "海盗", "机器人", "宇航员" };

    /// <summary>
    /// Missions 1..20 (index 0 is unused): colour index, ring size, ring speed, runner scale and
    /// traps. A trap at b degrees stands at 180-b on the ring; a trap that never leaves its place
    /// would keep the ring from being covered, so each one moves, bounces, shoots or goes (e).
    /// </summary>
    public static MissionDataStr[] m_missionStrData = new MissionDataStr[] {
        null,
        new MissionDataStr(0, 1f, 1f, 1f, "1,b:90,e:6;1,b:0,e:6"),
        new MissionDataStr(1, 1f, 1f, 1f, "1,b:60,e:12;4,b:270"),
        new MissionDataStr(2, 1f, 1.1f, 1f, "4,b:90,k:1;1,b:300,e:6"),
        new MissionDataStr(3, 1.1f, 1.1f, 1f, "2,b:90;1,b:0,e:7"),
        new MissionDataStr(4, 1.1f, 1.2f, 0.95f, "1,b:30-90,e:4;4,b:240,a:1.2"),
        new MissionDataStr(0, 1.1f, 1.2f, 0.95f, "2,b:0,c:1.5;4,b:300;1,b:90,e:6"),
        new MissionDataStr(1, 1.2f, 1.2f, 0.9f, "3,b:0,j:3;1,b:100,e:8"),
        new MissionDataStr(2, 1.2f, 1.3f, 0.9f, "5,b:60,j:4,e:10;4,b:270,k:1"),
        new MissionDataStr(3, 1.2f, 1.3f, 0.9f, "2,b:30-90,e:5;4,b:240;1,m:0,e:6,a:1.3"),
        new MissionDataStr(4, 1.2f, 1.4f, 0.9f, "2,b:90,d:2;5,b:300,j:3,e:8"),
        new MissionDataStr(0, 1.3f, 1.4f, 0.85f, "3,b:0,j:2.5,c:1.5;4,b:200;1,b:60-0,e:4"),
        new MissionDataStr(1, 1.3f, 1.5f, 0.85f, "2,b:30-110,e:4,k:1;4,b:300;1,b:0,e:5"),
        new MissionDataStr(2, 1.3f, 1.5f, 0.85f, "4,b:90;4,b:270;5,b:0,j:3,e:9"),
        new MissionDataStr(3, 1.3f, 1.6f, 0.8f, "2,b:120,n:-1,c:2;3,b:0,j:2;1,b:300,e:6"),
        new MissionDataStr(4, 1.4f, 1.6f, 0.8f, "1,b:90-30,e:3;2,b:300,f:1.5;4,b:200"),
        new MissionDataStr(0, 1.4f, 1.7f, 0.8f, "5,b:120,j:2.5,e:8;5,b:240,j:2.5,e:8;4,b:0"),
        new MissionDataStr(1, 1.4f, 1.7f, 0.75f, "3,b:0,j:1.5;2,b:90,c:2,d:-1;4,b:270,k:0.5"),
        new MissionDataStr(2, 1.5f, 1.8f, 0.75f, "2,b:0-120-240,e:3;1,b:60,a:1.5,e:7;5,b:300,j:2,e:9"),
        new MissionDataStr(3, 1.5f, 1.9f, 0.7f, "1,b:100,e:5;4,b:30;4,b:300,k:1;3,b:0,j:1.5,f:1.5"),
        new MissionDataStr(4, 1.5f, 2f, 0.7f, "2,b:45-135,e:2,c:2;5,b:210,j:1.5,e:8;3,b:0,j:1;4,b:330")
    };
}
