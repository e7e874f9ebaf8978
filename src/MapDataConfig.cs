/*
 * Keeps the map rows. reset rebuilds the serialized list by parsing each row, and initDict indexes
 * that list by Index, so reset has to run before initDict for the lookup to match the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapDataConfig : AbstractConfig 
{
    private Dictionary<int, MapData> _dic;

    [SerializeField]
    private List<MapData> _mapdata;
    
    
    public override void generalList()
    {
    }

    public override void initDict()
    {
        if(_dic == null)
        {
            _dic = new Dictionary<int, MapData>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var item in _mapdata)
        {
            // If an Index appears twice, the later row replaces the earlier one.
            _dic[item.Index] = item;
        }
    }

    public override void reset(List<List<string>> data)
    {
        if(_mapdata == null)
        {
            _mapdata = new List<MapData>();
        }
        else
        {
            _mapdata.Clear();
        }
        foreach (var list in data)
        {
            // A row that fails MapData.Parse throws out of the loop, leaving only the rows before
            // it in the list.
            _mapdata.Add(MapData.Parse(list));
        }
    }
    
     public List<MapData> GetMapData()
    { 
        return _mapdata;
    }
}
