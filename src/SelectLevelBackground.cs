using UnityEngine;

/// <summary>
/// Follows the level map's page: currentLevel 1 grassland, 2 glacier, 3 forest, and makes that
/// level GameData's current one. Pages are 1023 units wide; the map starts on page 1 and moving it
/// left shows the next page.
/// </summary>
public class SelectLevelBackground : MonoBehaviour
{
	public GameData usedGameData;
	public UIDraggablePanel dragPanel;
	public int currentLevel = 1;

	private string[] _levelNames = {"grassland", "glacier", "forest"};
	private float _startX;

	// Awake runs when the map is first shown, before ShowListObj scrolls it.
	void Awake()
	{
		_startX = dragPanel.transform.localPosition.x;
	}

	void Update()
	{
		currentLevel = Mathf.Clamp(Mathf.RoundToInt((_startX - dragPanel.transform.localPosition.x) / 1023f) + 1, 1, 3);
		usedGameData._currentLevel = _levelNames[currentLevel - 1];
	}
}
