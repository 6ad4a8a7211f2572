using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player data and the parsed missions; the data is saved through PlayerPrefs.
/// </summary>
public class GameManager
{
    public static GameManager Instance
    {
        get
        {
            return Util.Singleton<GameManager>.Instance;
        }
    }

    public UserInfo m_UserInfo;
    /// <summary>
    /// Mission N is at N-1.
    /// </summary>
    public List<MissionData> m_missionDatas;
    /// <summary>
    /// Set once the current game has used its revive.
    /// </summary>
    public bool m_iSaveGame = false;

    private const string SAVE_KEY = "UserInfo";

    public void initGame()
    {
        string json = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
        if (json == string.Empty)
        {
            m_UserInfo = new UserInfo();
        }
        else
        {
            m_UserInfo = JsonUtility.FromJson<UserInfo>(json);
        }

        m_missionDatas = new List<MissionData>();
        for (int i = 1; i <= AppConst.m_missionsMax; i++)
        {
            m_missionDatas.Add(parseMission(AppConst.m_missionStrData[i].m_misStr));
        }
    }

    /// <summary>
    /// Traps are apart by ';', a trap's fields by ','; the kind comes first, then options as
    /// letter:value, e.g. "1,b:90;2,b:30-90,e:5".
    /// </summary>
    private MissionData parseMission(string str)
    {
        MissionData data = new MissionData();
        string[] trapStrs = str.Split(';');
        for (int j = 0; j < trapStrs.Length; j++)
        {
            string[] fields = trapStrs[j].Split(',');
            TrapData trap = new TrapData();
            trap.ind = int.Parse(fields[0]);
            for (int i = 1; i < fields.Length; i++)
            {
                string[] pair = fields[i].Split(':');
                TrapInerData iner = new TrapInerData();
                iner.ind = pair[0];
                iner.val = pair[1];
                trap.vals.Add(iner);
            }
            data.trapDatas.Add(trap);
        }
        return data;
    }

    public void startGame(int ind)
    {
        m_UserInfo.MissonInd = ind;
        m_iSaveGame = false;
    }

    public void OnPause()
    {
        PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(m_UserInfo));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Refuses (false) a change that would take the coins below 0; otherwise adds and saves.
    /// </summary>
    public bool addCoin(int num)
    {
        if (m_UserInfo.Coin + num < 0)
        {
            return false;
        }
        m_UserInfo.Coin += num;
        OnPause();
        return true;
    }

    /// <summary>
    /// Revive: the game's one revive is used, and the runner gets up and runs on.
    /// </summary>
    public void saveGame()
    {
        m_iSaveGame = true;
        MainGameView.m_this.saveRole();
    }
}
