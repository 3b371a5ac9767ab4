/*
 * Maps 1-based levels to an array of GameObjectPool entries, and returns every active object
 * tagged StoneMan to the pool for its GameCharacter level.
 */
using UnityEngine;

public class BodyPoolManager : MonoBehaviour {

	public GameObjectPool[] bossTransform;
	
	public GameObject GetOjbect(int _index)
	{
		// Level 1 uses bossTransform[0].
		return bossTransform[_index-1].GetObject();
	}

	public void DelObject(GameObject _obj,int __level)
	{
		bossTransform [__level-1].DelObject (_obj);
	}

	public void DelAllObject()
	{
		GameObject[] descPacket = GameObject.FindGameObjectsWithTag("StoneMan");
		foreach(GameObject desc in descPacket){
			if(desc.activeSelf == true)
					DelObject(desc,desc.GetComponent<GameCharacter>().level);
		}
	}
}
