/// <summary>
/// Spawn settings for one map as GenerateData copies them: percent thresholds, obstacle car speed,
/// the tank flag and the bounds for how many items to spawn.
/// </summary>
public class GenerateInfo
{
    public int ObstacleCarPossibility;
    public int BarrierPossibility;
    public int StarPossibility;
    public int SpeedUpPossibility;
    public int DeflectionProbability;
    public int SynchronizationProbability;
    public int ObstacleCarSpeed;
    public Hold TankHold;
	public int Minim;
	public int Max;
}
