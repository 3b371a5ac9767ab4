/*
 * Passes the method name PrepareProcess to the UIPanelBotton component on the same GameObject
 * whenever swichPanel is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrepareFight : MonoBehaviour 
{
	List <GameObject>childObj = new List<GameObject>(); //使我方角色依序排上左上橫排
	List <bool>childObjState = new List<bool>(); //使我方角色依序排上左上橫排	
	void PrepareProcess()
	{
		
	}
	
	void swichPanel()
	{
		GetComponent<UIPanelBotton>().SwithcPanelLaterShowPanel("PrepareProcess");//onClick ： gameObject
	}
}
