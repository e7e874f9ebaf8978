/// <summary>
/// Unlock requirements for one map, filled by TaskData.
/// </summary>
public class Taskcondition
{
    public int Index;
    public int UnlockTheDistance;
    public int UnlockTheStar;
}
