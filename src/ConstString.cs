/*
 * Maps each E_STRING value to a fixed string in a read-only table indexed by the enum's integer
 * value, so a new entry needs a string at the same position. Several strings hold %s placeholders
 * or rich-text color tags for callers to fill in and render.
 */
using UnityEngine;

/// <summary>
/// 文字列のConst値
/// </summary>
public static class ConstString
{
	// 列挙型
	public enum E_STRING
	{
		INVALID = -1,

		/// <summary>
		/// This string has two %s slots, as do the two history strings.
		/// </summary>
		APPLICATION_VERSION,

		MARK_SPADE,
		MARK_HEART,
		MARK_DIAMOND,
		MARK_CLUB,

		NUMBER_OF_CARD,
		JOKER,

		COM_NAME_DEALER,
		COM_NAME_PLAYER1,

		QUESTION,
		QUESTION_REPLY_YES,
		QUESTION_REPLY_NO,

		ANSWER,

		HINT_BUTTON_NOT_ALREADY_QUESTIONED,
		HINT_BUTTON_NAME,
		HINT_BUTTON_HAVE,
		HINT_BUTTON_DONT_HAVE,
		HISTORY_HAVE,
		HISTORY_DONT_HAVE,

		NUM,
	}

	// 文字列
	private static readonly string[] m_strString = new string[ (int)E_STRING.NUM ]
	{
		"Version %s.%s　",

		"<color=black>♠</color>",
		"<color=red>♥</color>",
		"<color=red>♦</color>",
		"<color=black>♣</color>",

		"%s枚",
		"Joker",

		"ＣＯＭ０",
		"ＣＯＭ１",

		"%sを持っていますか？",
		"%sを持っています",
		"%sを持っていません",

		"伏せられたカードは\n%sです",

		"　質問されていません",

		"【%s】は",
		"　持っています",
		"　持っていません",
		"【%s】は%sを持っています",
		"【%s】は%sを持っていません",
	};

	/// 添え字で文字列の取得
	public static string Get( ConstString.E_STRING eString )
	{
		// Out-of-range values, including INVALID and NUM, log an error and return an empty string.
		if( (int)E_STRING.INVALID < (int)eString && (int)eString < (int)E_STRING.NUM ) { return m_strString[ (int)eString ]; }
		else																			{ Debug.LogError( eString+"は範囲外" ); return string.Empty; }
	}
}
