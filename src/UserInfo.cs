/// <summary>
/// The saved player data. MissData and SkinData are indexed by mission and skin number; 1 means
/// unlocked or owned.
/// </summary>
public class UserInfo
{
    public int MissonInd = 1;
    public int[] MissData = new int[AppConst.m_missionsMax + 1];
    public int[] SkinData = new int[AppConst.m_skinNames.Length];
    public int SkinInd = 1;
    public bool SoundState = true;
    public bool SoundEfState = true;
    public bool YaoState = true;
    public int Coin = 0;

    public UserInfo()
    {
        MissData[1] = 1;
        SkinData[1] = 1;
    }
}
