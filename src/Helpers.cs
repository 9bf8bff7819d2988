/*
 * Looks up objects of a type by exact name through Resources.FindObjectsOfTypeAll, which also
 * returns inactive objects and assets.
 */
using UnityEngine;
using System;

public class Helpers {

	/// <summary>
	/// Returns the first match in the order the search yields, or null.
	/// </summary>
	public static  UnityEngine.Object Find(string name, Type type)
	{
		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(type);

		foreach(UnityEngine.Object obj in objs)
		{
			if(obj.name == name)
			{
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Fills a buffer as long as all candidates, trims it to the match count, and returns null
	/// rather than an empty array when nothing matches.
	/// </summary>
	public static  UnityEngine.Object[] FindMultipleObjects(string name, Type type)
	{
		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(type);
		UnityEngine.Object[] matches = new UnityEngine.Object[objs.Length];
		int i = 0;
		foreach(UnityEngine.Object obj in objs)
		{
			if(obj.name == name)
			{
				matches[i] = obj;
				i++;
			}
		}
		Array.Resize(ref matches, i);
		if (matches.Length == 0) {
			return null;
		} else {
			return matches;
		}

	}

}
