/*
 * Maps each E_COLOR value to a fixed Color in a read-only table indexed by the enum's integer
 * value, so enum order and table order must match. Get checks the index before reading and falls
 * back to white with a logged error.
 */
using UnityEngine;

/// <summary>
/// 色のConst値
/// </summary>
public static class ConstColor
{
	// 定数
	public const int MAX_INT_COLOR		= 255;				// 最大色

	// 色の列挙型
	public enum E_COLOR
	{
		/// <summary>
		/// NUM equals the number of real colors and sizes the table.
		/// </summary>
		INVALID = -1,
		WHITE,

		/// <summary>
		/// Color32 bytes convert to Color by dividing by 255, so 100 becomes about 0.39 per
		/// channel.
		/// </summary>
		DISABLE_BUTTON_TEXT,						// 無効ボタンのテキスト色
		INFO_BASE_DEFAULT,							// 情報閲覧中にボタンをハイライトさせない時のベース色
		INFO_BASE_HIGHLIGHT,						// 情報閲覧中にボタンをハイライトさせた時のベース色

		NUM,
	}

	// 色
	private static readonly Color[] m_colors = new Color[ (int)E_COLOR.NUM ]
	{
		new Color( 1.0f, 1.0f, 1.0f, 1.0f ),
		new Color32( 100, 100, 100, 255 ),
		new Color32( 190, 190, 190, 255 ),
		new Color32( 240, 240, 240, 255 ),
	};

	// ----------------------------------------
	// Function
	// ----------------------------------------

	/// Color を返す
	public static Color Get( E_COLOR eColor )
	{
		// Both bounds are exclusive, so INVALID and (E_COLOR)4, which equals NUM, both take the
		// error branch.
		if		( (int)E_COLOR.INVALID < (int)eColor && (int)eColor < (int)E_COLOR.NUM	){ return m_colors[ (int)eColor ]; }
		else											{ Debug.LogError( eColor+"は範囲外" ); return Color.white; }
	}
}
