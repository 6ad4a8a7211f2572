using System.Collections.Generic;

/// <summary>
/// One mission's traps, parsed from its traps string.
/// </summary>
public class MissionData
{
    public List<TrapData> trapDatas = new List<TrapData>();
}

/// <summary>
/// A trap's kind (ind) and its options.
/// </summary>
public class TrapData
{
    public int ind;
    public List<TrapInerData> vals = new List<TrapInerData>();
}

/// <summary>
/// One option: its letter (ind) and its value as written.
/// </summary>
public class TrapInerData
{
    public string ind;
    public string val;
}
