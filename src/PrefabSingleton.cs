/*
 * Gives type-wide access to one T by instantiating, on first use, the Resources prefab named after
 * T; Destroy clears it, so the next access creates a fresh one.
 */
using UnityEngine;

public class PrefabSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = Instantiate(Resources.Load(typeof(T).Name)) as GameObject;
				instance = go.GetComponent<T>();
			}
			return instance;
		}
	}

	public void Destroy()
	{
		instance = null;
		Object.Destroy(gameObject);
	}
}
