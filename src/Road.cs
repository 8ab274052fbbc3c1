/*
 * Describes one track segment: endPoint is where the next segment is placed, and the connect list
 * holds the segments allowed to follow it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Road : MonoBehaviour {

	public Transform endPoint;
	public bool canLoad = true;

	[SerializeField]
	List<Road> _connectRoads = new List<Road>();
	
	public List<Road> connectRoads{get{return _connectRoads;}}

	/// <summary>
	/// Picks uniformly; the list needs at least one entry, as on an empty list index 0 is out of
	/// range.
	/// </summary>
	public Road GetRandomConnectRoad(){
		return _connectRoads[Random.Range(0,_connectRoads.Count)];
	}

	public Road GetConnectRoad(int index){
		if(index < _connectRoads.Count){
			return _connectRoads[index];
		}
		return null;
	}

	public void AddConnectRoad(Road road)
	{
		if(!_connectRoads.Contains(road))
		{
			_connectRoads.Add(road);
		}
		else
		{
			Debug.Log("队列中已经包含了这个对象!");
		}
	}
	
	public void AddRangeConnectRoads(List<Road> roads)
	{
		for(int i = 0;i<roads.Count;i++)
		{
			// Skips roads marked canLoad false and any already listed.
			if(roads[i].canLoad && !_connectRoads.Contains(roads[i]))
			{
				_connectRoads.Add(roads[i]);
			}
		}
	}
	
	public void RemoveConnectRoad(Road road)
	{
		_connectRoads.Remove(road);
	}
	
	public void ClearConnectRoads()
	{
		_connectRoads.Clear();
	}
}
