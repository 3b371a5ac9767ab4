// Stand-in for the item database of NGUI's inventory example (replaces NGUI): the base items an
// object holds; every active database is searched by item id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}
