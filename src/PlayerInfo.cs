/// <summary>
/// Speed values for one map, filled by PlayerData.GetPlayerInfo.
/// </summary>
public class PlayerInfo
{
    public int Index;
    public int InitSpeed;
    public int DisAddSpeed;
    public int AddValue;
}
