// Stand-in for NGUI's UIAtlas (replaces NGUI): the list of the atlas's sprites by name; no textures.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
	}

	public List<UIAtlas.Sprite> spriteList = new List<UIAtlas.Sprite>();
}
