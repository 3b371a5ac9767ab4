using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps ObjectCount inactive clones of backupObje under poolParent. GetObject hands out an
/// inactive one, active; DelObject takes it back by deactivating it.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
	public List<GameObject> objectPool = new List<GameObject> ();
	public GameObject backupObje;
	public Transform poolParent;
	public int ObjectCount;

	public virtual void Start ()
	{
		for (int i = 0; i < ObjectCount; i ++)
		{
			AddObject ();
		}
	}

	public GameObject GetObject ()
	{
		foreach (GameObject obj in objectPool)
		{
			if (!obj.activeSelf)
			{
				obj.SetActive (true);
				return obj;
			}
		}
		// Every clone is out: the pool grows by one.
		GameObject _newObj = AddObject ();
		_newObj.SetActive (true);
		return _newObj;
	}

	public void DelObject (GameObject _obj)
	{
		_obj.SetActive (false);
	}

	private GameObject AddObject ()
	{
		GameObject _obj = (GameObject) Instantiate (backupObje);
		_obj.SetActive (false);
		_obj.transform.parent = poolParent;
		_obj.transform.localScale = backupObje.transform.localScale;
		objectPool.Add (_obj);
		return _obj;
	}
}
