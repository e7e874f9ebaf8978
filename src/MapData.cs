/*
 * Holds one row of map settings as integers, marked serializable so Unity can store it.
 */
using System;
using System.Collections.Generic; 
[System.Serializable]
public class MapData 
{ 
    public  int Index; 
    public  int InitSpeed; 
    public  int DisAddSpeed; 
    public  int AddValue; 
    public  int Start; 
    public  int SpeedUp; 
    public  int ObstacleCar; 
    public  int Barrier; 
    public  int Orbital; 
    public  int EqualWalk; 
    public  int Tanks; 
    public  int ObstacleCarSpeed; 
    public  int SartNum; 
    public  int DistancepNum; 
    public  int Minim; 
    public  int Max; 

    /// <summary>
    /// Reads the 16 columns by position, in the field order shown. int.Parse throws on a cell that
    /// is not an integer, and a list with fewer than 16 entries throws an out-of-range exception;
    /// extra entries are ignored.
    /// </summary>
    public static MapData Parse(List<string> list)
    {
        return new MapData
        { 
            Index = int.Parse(list[0]), 
            InitSpeed = int.Parse(list[1]), 
            DisAddSpeed = int.Parse(list[2]), 
            AddValue = int.Parse(list[3]), 
            Start = int.Parse(list[4]), 
            SpeedUp = int.Parse(list[5]), 
            ObstacleCar = int.Parse(list[6]), 
            Barrier = int.Parse(list[7]), 
            Orbital = int.Parse(list[8]), 
            EqualWalk = int.Parse(list[9]), 
            Tanks = int.Parse(list[10]), 
            ObstacleCarSpeed = int.Parse(list[11]), 
            SartNum = int.Parse(list[12]), 
            DistancepNum = int.Parse(list[13]), 
            Minim = int.Parse(list[14]), 
            Max = int.Parse(list[15]), 
        };
    }
}
