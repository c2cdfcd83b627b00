/*
 * Drives the settings screen. On start it copies the saved continuous-input, BGM, voice and SE
 * flags from the user save data into the UI buttons. Each click handler flips one flag on that
 * shared save data, refreshes its button, tells the matching sound manager where there is one, and
 * sends an analytics event. Changes stay in memory until this object is destroyed, when the user
 * data is written out in one Save call.
 */
using UnityEngine;

public class ConfigControl : SceneControl
{
    public UI_Config m_UI_Config;

    // Use this for initialization
    void Start ()
    {
        //連続移動
        m_UI_Config.SetChangeContinuousInputButton(SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON);
        //BGM
        m_UI_Config.SetChangeBGMButton(SingletonMono<SaveDataManager>.instance.USER.BGM_ON);
        //ボイス
        m_UI_Config.SetChangeVoiceButton(SingletonMono<SaveDataManager>.instance.USER.VOICE_ON);
        //SE      
        m_UI_Config.SetChangeSEButton(SingletonMono<SaveDataManager>.instance.USER.SE_ON);
    }



    private void OnDestroy()
    {
        // The IsNull check stops OnDestroy from reaching for the save manager once it no longer
        // exists. The user Save only writes when a setter has marked the data changed.
        if (!SingletonMono<SaveDataManager>.IsNull())
        {
            SingletonMono<SaveDataManager>.instance.USER.Save();
        }
    }

    //戻るボタンを押した場合
    public void ClickReturn()
    {
        Utility.LoadScene("Menu");
    }

    public void ClickChangeSE()
    {
        SingletonMono<SaveDataManager>.instance.USER.SE_ON = !SingletonMono<SaveDataManager>.instance.USER.SE_ON;

        m_UI_Config.SetChangeSEButton(SingletonMono<SaveDataManager>.instance.USER.SE_ON);

        SingletonMono<SE2DManager>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.SE_ON);

        AnalyticsUtility.CustomEvent("[ConfigControl] ClickChangeSE");
    }

    public void ClickChangeVoice()
    {
        SingletonMono<SaveDataManager>.instance.USER.VOICE_ON = !SingletonMono<SaveDataManager>.instance.USER.VOICE_ON;

        m_UI_Config.SetChangeVoiceButton(SingletonMono<SaveDataManager>.instance.USER.VOICE_ON);

        SingletonMono<VoiceManger>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.VOICE_ON);

        AnalyticsUtility.CustomEvent("[ConfigControl] ClickChangeVoice");
    }

    public void ClickChangeContinuousInput()
    {
        // Continuous input has no manager to notify. The player controller reads this flag on each
        // idle frame to choose between held and single-press movement.
        SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON = !SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON;

        m_UI_Config.SetChangeContinuousInputButton(SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON);

        AnalyticsUtility.CustomEvent("[ConfigControl] ClickChangeContinuousInput");
    }

    public void ClickChangeBGM()
    {
        SingletonMono<SaveDataManager>.instance.USER.BGM_ON = !SingletonMono<SaveDataManager>.instance.USER.BGM_ON;

        m_UI_Config.SetChangeBGMButton(SingletonMono<SaveDataManager>.instance.USER.BGM_ON);

        SingletonMono<BGMManager>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.BGM_ON);

        // Turning BGM on starts the HIDAMARI track only if it is not already playing, so switching
        // BGM on again does not restart a track that is running.
        if (SingletonMono<SaveDataManager>.instance.USER.BGM_ON && !SingletonMono<BGMManager>.instance.IsPlaying(SoundIDs.E_BGM.HIDAMARI))
        {
            SingletonMono<BGMManager>.instance.Play(SoundIDs.E_BGM.HIDAMARI, 0.5f, 1.0f, 1.0f);
        }

        AnalyticsUtility.CustomEvent("[ConfigControl] ClickChangeBGM");
    }
}
