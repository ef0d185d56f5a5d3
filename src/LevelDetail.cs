/// <summary>
/// Holds a level number, its remaining and required experience, and a percent.
/// </summary>
public class LevelDetail {
    public int lv;
    public int expRemain;
    public int expRequire;
    public int percent;
}
