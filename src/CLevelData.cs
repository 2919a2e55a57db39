using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every level: the base game's, then each update pack's.
/// </summary>
public class CLevelData
{
    public List<CLevel> _Levels;
    public int[] _UpdatePacks;		// How many levels each update pack adds

    /// <summary>
    /// The base levels plus those of the first packsUnlocked update packs.
    /// </summary>
    public int PlayableLevels(int packsUnlocked)
    {
        return _Levels.Count - _UpdatePacks.Skip(packsUnlocked).Sum();
    }
}
