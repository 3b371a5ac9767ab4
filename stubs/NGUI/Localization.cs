// Stand-in for NGUI's Localization (replaces NGUI): the game ships no language files, so no key
// has an entry and Get gives every key back as itself.
public class Localization
{
	public static Localization instance { get; } = new Localization();

	public string currentLanguage;

	public string Get (string key)
	{
		return key;
	}
}
