/*
 * Wraps a string-keyed map and hands out copies of it, treating a null map as empty.
 */
using System.Collections.Generic;
using EvriZa.JSON;

public class WmGateObject
{
	readonly Dictionary<string, object> objectMap;

	public WmGateObject(Dictionary<string, object> mapObject)
	{
		this.objectMap = mapObject;
	}

	public Dictionary<string, object> getMap() 
	{
		if (this.objectMap == null) 
		{
			return new Dictionary<string, object>();
		}

		// Callers get a copy, so their edits never change objectMap.
		return new Dictionary<string, object>(objectMap);
	}

	public object getObject(string key)
	{
		if (this.objectMap == null) 
		{
			return null;
		}

		if (objectMap.ContainsKey(key))
		{
			return objectMap[key];
		}
		else
		{
			// Missing keys give an empty string, not null; null means there is no map.
			return string.Empty;
		}
	}

	public List<string> keys()
	{
		if (objectMap == null)
		{
			return new List<string>();
		}
		
		return new List<string>(objectMap.Keys);
	}
}
