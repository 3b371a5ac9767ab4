using UnityEngine;

/// <summary>
/// The back key's action for this panel: SetMethod points GameData's escapeObject / escapeMethod
/// at it.
/// </summary>
public class EscapeSet : MonoBehaviour
{
	public GameData usedGameData;
	public GameObject escapeObject;
	public string escapeMethod;

	public void SetMethod()
	{
		usedGameData.escapeObject = escapeObject;
		usedGameData.escapeMethod = escapeMethod;
	}
}
