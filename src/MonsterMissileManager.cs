/*
 * Static list of live missile objects shared across the scene. Push adds a missile and drops
 * entries that Unity has already destroyed. Delete destroys and removes one given missile, and
 * DeleteAll destroys every remaining entry and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MonsterMissileManager
{
	public static List<GameObject> _missileList = new List<GameObject>();

	public static void Push(GameObject Obj)
	{
		_missileList.Add(Obj);
		Refresh();
	}

	static void Refresh()
	{
		for(int i =0; i < _missileList.Count; i++)
		{
			// Destroyed Unity objects compare equal to null, and i-- re-checks the slot that
			// shifted down after the removal.
			if(_missileList[i] == null)
			{
				_missileList.RemoveAt(i);
				i--;
			}
		}		
	}

	public static void Delete(GameObject Obj)
	{
		for(int i =0; i < _missileList.Count; i++)
		{
			if(_missileList[i] == Obj)
			{
				Object.Destroy(_missileList[i]);
				_missileList[i] = null;
				_missileList.RemoveAt(i);
			}
		}
	}

	public static void DeleteAll()
	{
		for(int i =0; i < _missileList.Count; i++)
		{
			if(_missileList[i] != null)
			{	
				Object.Destroy(_missileList[i]);
				_missileList[i] = null;
			}
		}
		_missileList.Clear() ;
	}
}
