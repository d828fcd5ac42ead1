/*
 * Singleton that creates a pool for the item prefab and spawns pooled items at a given position.
 * Only the Experience type spawns anything; the other types do nothing.
 */
using UnityEngine;

public class ItemsManager : MonoBehaviour
{
	public enum ItemType
	{
		Gold,
		Pearl,
		Stamina,
		Experience
	}

	public ItemClass _itemPrefab;
	
	private static ItemsManager _instance;
	public static ItemsManager Instance { get { return _instance; } }
	
	
	private void Awake()
	{
		_instance = this;

		// The pool is created in Awake so that it exists before any SpawnItem call uses Spawn.
		ObjectPoolExtensions.CreatePool(_itemPrefab);
	}
	
	
	private void Start ()
	{

	}

	public void SpawnItem (Vector3 spawnPos ,ItemType type)
	{	
		switch(type)
		{
			case ItemType.Experience:
			{
				ItemClass item = _itemPrefab.Spawn(spawnPos);
				break;
			}
		}

	}
	
	
}
