/*
 * Manages the game's save data. SaveData is the base that each record type derives from and
 * carries an ID. SaveDataManager builds one child GameObject per ID, attaches the matching record
 * component, then loads them all. Callers reach records through the USER and GAME_LOG properties,
 * which search the list by the ID each component sets in its own Awake. The version key is checked
 * before any record is created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SaveData : MonoBehaviour
{
    public enum E_ID
    {
        INVALID = -1,

        USER,
        GAME_LOG,

        NUM,
    }

    public abstract bool IsChanged();
    public abstract void Save();
    public abstract void Load();

    public E_ID m_eID = E_ID.INVALID; 
}


public class SaveDataManager : Manager<SaveDataManager>
{
    private const string KEY_SAVE_DATA_VERSION = "SaveDataManager::VERSION";
    private const int LATEST_SAVE_DATA_VERSION = 0;


    private int m_nVersion;               public int VERSION { get { return m_nVersion; } }





    private List<SaveData> m_list = new List<SaveData>();

    public SD_User USER
    {
        get
        {
            // Find returns the first record whose ID matches, or null if none does. The as cast
            // also yields null if that record is not an SD_User.
            return m_list.Find(sd => sd.m_eID == SaveData.E_ID.USER) as SD_User;
        }
    }

    public SD_GameLog GAME_LOG
    {
        get
        {
            return m_list.Find(sd => sd.m_eID == SaveData.E_ID.GAME_LOG) as SD_GameLog;
        }
    }

    protected override void InitializeInternal()
    {
        base.InitializeInternal();

        CheckVersion();

        //各データの初期化とロードを行う
        for ( int i = 0; i < (int)SaveData.E_ID.NUM; ++i)
        {
            // Every ID from 0 up to NUM goes through Create, so each new E_ID value needs its own
            // case there.
            Create((SaveData.E_ID)i);
        }

        LoadAll();
    }

    public void LoadAll()
    {
        foreach(SaveData data in m_list)
        {
            data.Load();
        }
    }

    public void SaveAll()
    {
        foreach (SaveData data in m_list)
        {
            data.Save();
        }
    }

    public void DeleteAll()
    {
        SaveUtility.DeleteAll();
    }

    private void CheckVersion()
    {
        // バージョン番号がキー内に無いこと＝バージョン０の場合
        if (!SaveUtility.HasKey(KEY_SAVE_DATA_VERSION))
        {
            // No version key means a first run, so version 0 is written and flushed at once.
            m_nVersion = 0;
            SaveUtility.SetInt(KEY_SAVE_DATA_VERSION, m_nVersion);
            SaveUtility.Save();
        }
        else //バージョンキーが存在する場合
        {
            // An existing key is read with -1 as the default, and only a negative result goes to
            // UpdateVersion.
            m_nVersion = SaveUtility.GetInt(KEY_SAVE_DATA_VERSION, -1);

            print("Version " + m_nVersion + "のセーブデータがあった");

            if (m_nVersion < 0)
            {
                UpdateVersion();
            }
            
        }
    }

    /// <summary>
    /// 旧セーブデータを最新まで更新します
    /// </summary>
    private void UpdateVersion()
    {
    }

    private void Create(SaveData.E_ID eID)
    {
        GameObject obj = new GameObject(eID.ToString());
        obj.transform.SetParent(transform);

        SaveData comp = null;

        switch (eID)
        {
            case SaveData.E_ID.USER:
                // AddComponent runs the component's Awake right away on this new active object, so
                // its m_eID is set before any list lookup needs it.
                comp = obj.AddComponent<SD_User>();
                break;

            case SaveData.E_ID.GAME_LOG:
                comp = obj.AddComponent<SD_GameLog>();
                break;

            default:
                Debug.LogError(eID + "は範囲外");
                break;
        }

        m_list.Add(comp);
    }
}
