/*
 * Holds one mission's reward text, progress counts, level and status flags.
 */
using Assets.src.e;
public class Mission
{
    public int id;
    public string name;
    public string reward;
    public int require;
    public int have;
    public int level;
    public bool isComplete;
    public bool isGetReward;
}
