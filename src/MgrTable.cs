using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the JSON tables under Resources/Table, named after their row type, and keeps each one
/// for the rest of the session.
/// </summary>
public static class MgrTable
{
	private static Dictionary<Type, object> m_dicTable = new Dictionary<Type, object>();

	public static List<T> GetList<T>()
	{
		object table;
		if(m_dicTable.TryGetValue(typeof(T), out table))
		{
			return table as List<T>;
		}

		TextAsset asset = Resources.Load("Table/" + typeof(T).Name) as TextAsset;
		List<T> list = LitJson.JsonMapper.ToObject<List<T>>(asset.text);
		m_dicTable[typeof(T)] = list;
		return list;
	}
}
