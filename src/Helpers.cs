using UnityEngine;
using System;

public class Helpers {

	/// <summary>
	/// Searches every loaded object of the type, including inactive ones and assets. Returns the
	/// first name match, or null if there is none.
	/// </summary>
	public static  UnityEngine.Object Find(string name, Type type)
	{
		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(type) as UnityEngine.Object[];

		foreach(UnityEngine.Object obj in objs)
		{
			if(obj.name == name)
			{
				return obj;
			}
		}
		return null;
	}

	public static  UnityEngine.Object[] FindMultipleObjects(string name, Type type)
	{
		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(type) as UnityEngine.Object[];
		UnityEngine.Object[] obj = new UnityEngine.Object[objs.Length];
		int i = 0;
		foreach(UnityEngine.Object ofs in objs)
		{
			if(ofs.name == name)
			{
				obj[i] = ofs;
				i++;
			}
		}
		Array.Resize(ref obj, i);
		if (obj.Length == 0) {
			return null;
		} else {
			return obj;
		}

	}

}
