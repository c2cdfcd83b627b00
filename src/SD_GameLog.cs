/*
 * Keeps the game-log save record: a clamped play count, one cleared flag per stage and two
 * tutorial flags, each stored under its own SaveUtility key with an SD_GameLog:: prefix. Setters
 * mark dirty flags, Load reads every value and clears them, and Save writes only the groups marked
 * dirty. Awake builds the stage record array that Load and Save walk, so it must run before
 * either; the manager's AddComponent makes sure of that.
 */
using System;
using UnityEngine;

/// <summary>
/// クラス名：ゲームログSD
/// </summary>
public class SD_GameLog : SaveData
{
    public enum E_KEY
    {
        PLAY_COUNT,
        STAGE_RECORD,
        TUTORIAL_GOAL,
        TUTORIAL_KEY,

        NUM,
    }

    /// <summary>
    /// Tracks one stage's cleared flag with its own dirty flag. Its key is the header passed in,
    /// plus the shared delimiter, plus the key name.
    /// </summary>
    [Serializable]
    public class StageRecord
    {
        private bool m_bChanged;
        private bool m_bCleared;

        private string m_strKeyHeader = string.Empty;

        public StageRecord( string strKey )
        {
            m_strKeyHeader = strKey;
        }

        public enum E_KEY
        {
            CLEARED,
        }

        public bool CLEARED
        {
            get { return m_bCleared; }
            set
            {
                m_bCleared = value;

                m_bChanged = true;
            }
        }

        public bool IsChanged()
        {
            return m_bChanged;
        }

        public void Load()
        {
            string keyCleared = GetKey(E_KEY.CLEARED);
            m_bCleared = SaveUtility.GetBool(keyCleared, false);

            m_bChanged = false;
        }

        public void Save()
        {
            if (IsChanged())
            {
                string keyCleared = GetKey(E_KEY.CLEARED);
                SaveUtility.SetBool(keyCleared, m_bCleared);

                m_bChanged = false;
            }
        }

        private string GetKey(E_KEY eKey)
        {
            // For stage 3 the key is SD_GameLog::STAGE_RECORD3, then
            // Defines.SaveData.KEY_DELIMITER, then CLEARED.
            return m_strKeyHeader + Defines.SaveData.KEY_DELIMITER + eKey.ToString();
        }
    }



    private bool m_bPlayCountChanged;
    private int m_nPlayCount;                           public int PLAY_COUNT
    {
        get { return m_nPlayCount; }
        set
        {
            // The value is clamped to 0..MAX_COUNT before it is stored. Even an unchanged value
            // marks the count dirty.
            m_nPlayCount = Mathf.Clamp(value, 0, Defines.Game.MAX_COUNT);
            m_bPlayCountChanged = true;
        }
    }

    #region ステージ記録

    StageRecord[] m_arStageRecord;

    public StageRecord GetStageRecord(int nStageID)
    {
        // nStageID must be in 0..STAGE_NUMBER - 1, because other values throw
        // IndexOutOfRangeException.
        return m_arStageRecord[nStageID];
    }

    #endregion

    /// <summary>
    /// TUTORIALループのON OFF
    /// </summary>
    private bool m_bTutorialChanged;
    /// <summary>
    /// Both tutorial flags share one dirty flag, so changing either one writes both on the next
    /// Save.
    /// </summary>
    private bool m_bTutorialGoal;                      public bool TUTORIAL_GOAL
    {
        get { return m_bTutorialGoal; }
        set
        {
            m_bTutorialGoal = value;
            m_bTutorialChanged = true;
        }
    }
    private bool m_bTutorialKey;                      public bool TUTORIAL_KEY
    {
        get { return m_bTutorialKey; }
        set
        {
            m_bTutorialKey = value;
            m_bTutorialChanged = true;
        }
    }

    public override bool IsChanged()
    {
        return(
            m_bPlayCountChanged ||
            IsChangedStageRecord() || 
            m_bTutorialChanged );
    }

    #region ステージ記録反映判定

    bool IsChangedStageRecord()
    {
        // The check returns at the first dirty record, so records after it are not examined.
        foreach (StageRecord rec in m_arStageRecord)
        {
            if (rec.IsChanged())
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    public override void Load()
    {
        string keyPlayCount = GetKey(E_KEY.PLAY_COUNT);
        m_nPlayCount = SaveUtility.GetInt(keyPlayCount, 0);

        m_bPlayCountChanged = false;

        //ステージ記録ロード
        foreach (StageRecord rec in m_arStageRecord)
        {
            rec.Load();
        }

        string keyTutorialGoal = GetKey(E_KEY.TUTORIAL_GOAL);
        string keyTutorialKey = GetKey(E_KEY.TUTORIAL_KEY);

        m_bTutorialChanged = false;

        // A missing key reads as true, so both tutorial flags start on for a new save.
        m_bTutorialGoal = SaveUtility.GetBool(keyTutorialGoal, true);
        m_bTutorialKey = SaveUtility.GetBool(keyTutorialKey, true);
    }

    public override void Save()
    {
        // The outer IsChanged check skips all writes when nothing is dirty. Inside, each group is
        // checked again, so only changed values reach SaveUtility.
        if (IsChanged())
        {
            if (m_bPlayCountChanged)
            {
                string keyPlayCount = GetKey(E_KEY.PLAY_COUNT);
                SaveUtility.SetInt(keyPlayCount, m_nPlayCount);

                m_bPlayCountChanged = false;
            }
            //ステージ記録セーブ
            foreach (StageRecord rec in m_arStageRecord)
            {
                rec.Save();
            }

            if (m_bTutorialChanged)
            {
                string keyTutorialGoal = GetKey(E_KEY.TUTORIAL_GOAL);
                string keyTutorialKey = GetKey(E_KEY.TUTORIAL_KEY);

                SaveUtility.SetBool(keyTutorialGoal, m_bTutorialGoal);
                SaveUtility.SetBool(keyTutorialKey, m_bTutorialKey);

                m_bTutorialChanged = false;
            }
        }
    }

    private string GetKey(E_KEY eKey)
    {
        //ゲームログであることをkeyの先頭に宣言
        return "SD_GameLog::" + eKey.ToString();
    }

    private void Awake()
    {
        m_eID = SaveData.E_ID.GAME_LOG;

        // One record per stage, matching SD_User's LAST_PLAY_STAGE_ID clamp of 0..59.
        m_arStageRecord = new StageRecord[Stage.STAGE_NUMBER];

        for (int stageID = 0; stageID < Stage.STAGE_NUMBER; ++stageID)
        {
            // The stage ID is appended straight after the key name, giving
            // SD_GameLog::STAGE_RECORD0, SD_GameLog::STAGE_RECORD1 and so on.
            string keyStageRecordHeader = GetKey(E_KEY.STAGE_RECORD) + stageID;

            m_arStageRecord[stageID] = new StageRecord(keyStageRecordHeader);
        }
    }
}
