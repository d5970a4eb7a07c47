// The PlayerPrefs key names the game saves under.
public class gameEnum {
	public const string NoAds = "NoAds";
	public const string miniPack = "miniPack";
	public const string boosterPack = "boosterPack";
	public const string proPack = "proPack";
	public const string superPack = "superPack";
	public const string megaPack = "megaPack";
	public const string ultraPack = "ultraPack";
	public const string hugePack = "hugePack";
	/// <summary>
	/// Unlike the pack keys above, which the example and tests read as strings, this one is read
	/// back with GetInt as a whole number.
	/// </summary>
	public const string TotalCoins = "TotalCoins";
}
