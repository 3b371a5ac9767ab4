/*
 * Object pool whose template changes with the stage. On each NewStage event, if the stage's body
 * template differs from the current one, every pooled copy is destroyed and ObjectCount fresh
 * clones of the new template are made.
 */
using UnityEngine;

public class SwitchBodyPool : GameObjectPool
{
      
	public GameObject[] bodyObjList;
	public OnPlayData usedOnPlayData;
	// Use this for initialization
	
	public override void Start () 
	{
		usedOnPlayData.NewStage += new NewStageEventHandler(NewStageChanged);
		// Starting from null makes the first NewStage event always build the pool.
		backupObje = null;
	}
	
	private void NewStageChanged()
	{
		// currentLevelNumber is 1-based, so level 2 uses bodyObjList[1]; a stage that reuses the
		// same template keeps the existing pool.
		if (backupObje != bodyObjList[usedOnPlayData.currentLevelNumber - 1]) {
			DestoryAllObj ();
			PreparePool ();
		}
	}
	

	
	
	private void PreparePool()
	{
		backupObje = bodyObjList [usedOnPlayData.currentLevelNumber - 1]; 
		poolParent = backupObje.transform.parent;
		// The template is parked at y 2000 and deactivated; clones are parented beside it and take
		// its scale.
		backupObje.transform.localPosition = Vector3.up * 2000;
		backupObje.SetActive (false);
		for (int i = 0; i < ObjectCount; i ++)
		{
			objectPool.Add ((GameObject) Instantiate (backupObje));
			objectPool [objectPool.Count - 1].SetActive (false);
			
			objectPool [objectPool.Count - 1].transform.parent = poolParent;
			objectPool [objectPool.Count - 1].transform.localScale = backupObje.transform.localScale;

		}
	}
	
	private void DestoryAllObj()
	{
		foreach (GameObject t in objectPool)
		{
			Destroy (t);
		}
		objectPool.Clear ();
	}

}
