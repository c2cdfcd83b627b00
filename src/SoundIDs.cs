/// <summary>
/// サウンドID。名前がそのまま Resources/Sound 以下のファイル名になる
/// </summary>
public static class SoundIDs
{
	/// <summary>
	/// Names build resource paths: HIDAMARI loads Sound/BGM/HIDAMARI, so renaming one breaks its
	/// lookup.
	/// </summary>
	public enum E_BGM
	{
		HIDAMARI,
		KOUCHA_NO_JIKAN,
	}

	public enum E_VOICE
	{
		GOAL,
		CLEARED,
		COUNT_DOWN_321,
		START,
		MISS,
	}

	public enum E_SE2D
	{
		CAMERA,
		DECIDE,
		GetKey,
	}
}
