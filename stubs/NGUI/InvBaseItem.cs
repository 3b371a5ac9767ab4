// Stand-in for the base item of NGUI's inventory example (replaces NGUI): an item kind with the
// slot it is worn in, its level range, its name and its icon's sprite name.
[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Head,
		Hands,
		Feet,
	}

	public int id;
	public string name;
	public string iconName;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
}
