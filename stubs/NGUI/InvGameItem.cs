// Stand-in for the game item of NGUI's inventory example (replaces NGUI): one rolled instance of
// a base item, with a quality and a level.
[System.Serializable]
public class InvGameItem
{
	// Twelve qualities, from worst to best.
	public enum Quality
	{
		Broken,
		Damaged,
		Worn,
		Plain,
		Sturdy,
		Fine,
		Improved,
		Superior,
		Rare,
		Epic,
		Mythic,
		Legendary,
	}

	public int baseItemID;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem (int id, InvBaseItem bi)
	{
		baseItemID = id;
		baseItem = bi;
	}
}
