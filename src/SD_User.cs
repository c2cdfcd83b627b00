/*
 * Holds the user save record: UUID, play count, player name, sound and input switches, last played
 * stage and review prompt state, each under an SD_User:: key in SaveUtility. Every setter marks
 * one shared dirty flag. Save then writes every field except the UUID in a single pass and clears
 * the flag. Load first makes sure a UUID is stored, generating one on the first run, then reads
 * all fields, with defaults for missing keys.
 */
using System;
using UnityEngine;

/// <summary>
/// クラス名：ユーザーSD
/// </summary>
public class SD_User : SaveData
{
    public enum E_KEY
    {
        UUID,
        PLAY_COUNT,
        PLAYER_NAME,

        /// <summary>
        /// SE
        /// </summary>
        SE_ON,

        /// <summary>
        /// BGM
        /// </summary>
        BGM_ON,

        VOICE_ON,

        CONTINUOUS_INPUT,

        LAST_PLAY_STAGE_ID,

        REVIEW_REQUEST,
        REVIEW_COUNT,

        NUM,
    }

    private bool m_bChanged;
    private string m_strUUID;                           public string UUID { get { return m_strUUID; } }
    private int m_nPlayCount;
    private string m_strPlayerName;                     public string                   PLAYER_NAME { get { return m_strPlayerName; }
            // The name is cut through EX_string.Left to Defines.Game.MAX_NAME_LENGTH before it is
            // stored.
            set { m_strPlayerName = EX_string.Left(value, Defines.Game.MAX_NAME_LENGTH); m_bChanged = true; } }
    private bool m_bSE_on;                              public bool                     SE_ON { get { return m_bSE_on; }
        set { m_bSE_on = value; m_bChanged = true; } }
    private bool m_bBGM_on;                              public bool                     BGM_ON { get { return m_bBGM_on; }
        set { m_bBGM_on = value; m_bChanged = true; } }
    private bool m_bVoice_on;                           public bool                     VOICE_ON { get { return m_bVoice_on; }
        set { m_bVoice_on = value; m_bChanged = true; } }
    private bool m_bContinuousInput_on;                 public bool                     CONTINUOUS_INPUT_ON { get { return m_bContinuousInput_on; }
        set { m_bContinuousInput_on = value; m_bChanged = true; } }
    private int m_nLastPlayStageID;                     public int                      LAST_PLAY_STAGE_ID { get { return m_nLastPlayStageID; }
        // The value is clamped to a valid stage index, so -5 becomes 0 and STAGE_NUMBER becomes
        // STAGE_NUMBER - 1.
        set { m_nLastPlayStageID = Mathf.Clamp(value, 0, Stage.STAGE_NUMBER - 1); m_bChanged = true; } }

    private bool m_bReviewRequest;                      public bool                      REVIEW_REQUEST { get { return m_bReviewRequest; }
        set { m_bReviewRequest = value; m_bChanged = true; } }
    private int m_nReviewCount;                     public int                      REVIEW_COUNT { get { return m_nReviewCount; }
        // The value is kept within 0..GAMES_PER_REVIEW, and Load gives a missing value
        // GAMES_PER_REVIEW itself.
        set { m_nReviewCount = Mathf.Clamp(value, 0, Defines.General.GAMES_PER_REVIEW); m_bChanged = true; } }

    public override bool IsChanged()
    {
        return m_bChanged;
    }

    public override void Load()
    {
        // SetUUID runs first, so the UUID key exists by the time the next line reads it.
        SetUUID();

        m_strUUID = SaveUtility.GetString(GetKey(E_KEY.UUID), string.Empty);
        m_nPlayCount = SaveUtility.GetInt(GetKey(E_KEY.PLAY_COUNT), 0);
        // Load assigns fields directly, so the setter clamps are bypassed for stored values.
        m_strPlayerName = SaveUtility.GetString(GetKey(E_KEY.PLAYER_NAME), "ユーザー");
        m_bSE_on = SaveUtility.GetBool(GetKey(E_KEY.SE_ON), true);
        m_bBGM_on = SaveUtility.GetBool(GetKey(E_KEY.BGM_ON), true);
        m_bVoice_on = SaveUtility.GetBool(GetKey(E_KEY.VOICE_ON), true);
        m_bContinuousInput_on = SaveUtility.GetBool(GetKey(E_KEY.CONTINUOUS_INPUT), true);
        m_nLastPlayStageID = SaveUtility.GetInt(GetKey(E_KEY.LAST_PLAY_STAGE_ID), 0);
        m_bReviewRequest = SaveUtility.GetBool(GetKey(E_KEY.REVIEW_REQUEST), true);
        m_nReviewCount = SaveUtility.GetInt(GetKey(E_KEY.REVIEW_COUNT), Defines.General.GAMES_PER_REVIEW);
    }

    public override void Save()
    {
        if (IsChanged())
        {
            // Save does not write the UUID, because SetUUID stores it once when it is created.
            SaveUtility.SetInt(GetKey(E_KEY.PLAY_COUNT), m_nPlayCount);
            SaveUtility.SetString(GetKey(E_KEY.PLAYER_NAME), m_strPlayerName);
            SaveUtility.SetBool(GetKey(E_KEY.SE_ON), m_bSE_on);
            SaveUtility.SetBool(GetKey(E_KEY.BGM_ON), m_bBGM_on);
            SaveUtility.SetBool(GetKey(E_KEY.VOICE_ON), m_bVoice_on);
            SaveUtility.SetBool(GetKey(E_KEY.CONTINUOUS_INPUT), m_bContinuousInput_on);
            SaveUtility.SetInt(GetKey(E_KEY.LAST_PLAY_STAGE_ID), m_nLastPlayStageID);
            SaveUtility.SetBool(GetKey(E_KEY.REVIEW_REQUEST), m_bReviewRequest);
            SaveUtility.SetInt(GetKey(E_KEY.REVIEW_COUNT), m_nReviewCount);

            m_bChanged = false;
        }
    }

    private string GetKey(E_KEY eKey)
    {
        //ユーザーであることをkeyの先頭に宣言
        return "SD_User::" + eKey.ToString();
    }

    public bool IsFirstPlay()
    {
        // True only at exactly one play: after the first IncrementPlayCount from a fresh 0, and
        // false again after the second.
        return m_nPlayCount == 1;
    }

    /// <summary>
    /// PLAY_COUNTを変更して他所のキーから使用する際に使用してください
    /// </summary>
    public void IncrementPlayCount()
    {
        // Play count has no public setter, so this method is the only way to change it and mark
        // the record dirty for the next Save.
        m_nPlayCount = Mathf.Clamp(m_nPlayCount + 1, 0, int.MaxValue);
        m_bChanged = true;
    }

    /// <summary>
    /// 優先度高：現在の環境毎に一意IDを作成
    /// </summary>
    private void SetUUID()
    {
        //IDを作成したことがあればそれを使う
        if (SaveUtility.HasKey(GetKey(E_KEY.UUID)))
        {
            return;
        }

        //IDの未作成なら新規作成し保存
        string uuid = System.Guid.NewGuid().ToString();
        // This is reached only when the key is absent, so an existing ID is kept for as long as
        // the saved data lasts. The new GUID is written and flushed at once, without waiting for
        // Save.
        SaveUtility.SetString(GetKey(E_KEY.UUID), uuid);
        SaveUtility.Save();
        print("新しいUUIDを作成し、保存した. " + SaveUtility.GetString(GetKey(E_KEY.UUID), string.Empty));
    }

    private void Awake()
    {
        // Awake runs during the manager's AddComponent, so the USER lookup can find this record by
        // its ID.
        m_eID = SaveData.E_ID.USER;
    }
}
