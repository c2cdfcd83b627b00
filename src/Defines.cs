/*
 * Groups application-wide constants into nested static classes for app identity, file names, game
 * limits and save-data key formatting.
 */
using UnityEngine ;
using UnityEngine.UI ;

//--------------------------------

/// <summary>
/// 定義クラス
/// </summary>
public static class Defines
{
	/// <summary>
	/// 一般的な定義
	/// </summary>
	public static class General
	{
		/// <summary>
		/// These come from the running application at class initialization, so they are static
		/// readonly rather than const.
		/// </summary>
		public static readonly string APPLICATION_ID    = UnityEngine.Application.bundleIdentifier ;	// アプリのバンドル識別子
		public static readonly string APPLICATION_NAME  = UnityEngine.Application.productName ;		// アプリ名

		public const string DEVELOPER_SITE  = "https://play.google.com/store/apps/developer?id=BrameVik" ;	// デベロッパーページのURL

		public const int GAMES_PER_REVIEW   = 20;       // アプリ内レビューをお願いする頻度：○ゲームごと

		// アプリ評価を促すURLの取得
		public static string GetGooglePlayURL()
		{
			// Builds the store page address by appending the bundle identifier, so it depends on
			// APPLICATION_ID.
			return "https://play.google.com/store/apps/details?id=" + APPLICATION_ID;
		}
	}

	/// <summary>
	/// ファイル名
	/// </summary>
	public static class FileName
	{
		public const string GAME_SS = "game.png";   // ゲーム画面のファイル名
	}

	public static class Game
	{
		public const int MAX_NAME_LENGTH	= 8;	// 最大文字数

		/// <summary>
		/// Eight nines, which still fits in an int.
		/// </summary>
		public const int MAX_COUNT			= 99999999;		// スコアの最大値

		public const int MAX_COUNT_TURN     = 99999999;     // ターンの最大値

		public const int GRID_SIZE          = 1;    // グリッド一マスの幅
	}

	public static class SaveData
	{
		public const string KEY_DELIMITER = "::";	// キーの区切り文字
	}
}
