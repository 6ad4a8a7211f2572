/*
 * Two plain data holders: one bundles a color index, size, speed, role scale and string; the other
 * pairs two Unity colors.
 */
using UnityEngine;

public class MissionDataStr
{
    public int m_colorInd;
    public float m_size;
    public float m_speed;
    public float m_roleScale;
    public string m_misStr;

    /// <summary>
    /// Arguments map in order to m_colorInd, m_size, m_speed, m_roleScale and m_misStr.
    /// </summary>
    public MissionDataStr (int clrInd, float si, float sp, float rsz,string str)
    {
        m_colorInd = clrInd;
        m_size = si;
        m_speed = sp;
        m_roleScale = rsz;
        m_misStr = str;
    }
}

/// <summary>
/// Both colors are stored exactly as passed in.
/// </summary>
public class MissionColorStr
{
    public Color m_color;
    public Color m_btncolor;

    public MissionColorStr (Color clr, Color btnclr)
    {
        m_color = clr;
        m_btncolor = btnclr;
    }
}
