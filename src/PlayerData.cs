/// <summary>
/// Singleton, created on first access, that copies a map row's InitSpeed, DisAddSpeed and AddValue
/// from Launch.Instance.mapdata into one PlayerInfo.
/// </summary>
public class PlayerData {

    static PlayerData _instance;
    PlayerInfo Info;
    MapData mapdata;
    PlayerData()
    {
        Info = new PlayerInfo();
    }

    public static PlayerData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerData();
            }
            return _instance;
        }
    }


    /// <summary>
    /// The same PlayerInfo is overwritten on each call, and its Index field is never set here.
    /// </summary>
    public PlayerInfo GetPlayerInfo(int Index)
    {
        mapdata = Launch.Instance.mapdata[Index];
        Info.InitSpeed = mapdata.InitSpeed;
        Info.DisAddSpeed = mapdata.DisAddSpeed;
        Info.AddValue = mapdata.AddValue;
        return Info;
    }
}
