/*
 * Settings panel that toggles the music and vibration flags in PlayerPrefs and copies a fixed text
 * to the clipboard. A selected button means off (stored 0) and an unselected one means on (stored
 * 1). OnChengAudioVitate pushes the stored flags back onto the buttons and starts or stops the
 * audio to match.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

/// <summary>
/// 设置
/// </summary>
public class SetPanel : BasePanel
{
    private GButton btn_audio;
    private GButton btn_vitate;
    public SetPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_close").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.MainUI);
        });

        btn_audio = contentPane.GetChild("btn_audio").asButton;
        btn_vitate = contentPane.GetChild("btn_vitate").asButton;

        btn_audio.onChanged.Add(() =>
        {
            Debug.Log("btn_audio= " + btn_audio.selected);
            // Writes the inverted selection first, then re-syncs so the audio source follows the
            // new flag.
            PlayerPrefs.SetInt(DataEvents.Data_audio_state, btn_audio.selected ? 0 : 1);
            OnChengAudioVitate();
        });
        btn_vitate.onChanged.Add(() =>
        {
            Debug.Log("btn_vitate= " + btn_vitate.selected);
            PlayerPrefs.SetInt(DataEvents.Data_vitate_state, btn_vitate.selected ? 0 : 1);
            OnChengAudioVitate();
        });

        contentPane.GetChild("btn_copy").onClick.Add(() =>
        {
            GUIUtility.systemCopyBuffer = "12345678";
            OnSendTipBoxUI("复制成功");
        });
    }


    protected override void OnShown()
    {
        //缩放界面
        OnScaleShow();
        OnChengAudioVitate();
    }

    private void OnChengAudioVitate()
    {
        if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
        {
            btn_audio.selected = false;
            GameManager.Instance.audioSourceManager.PlayAudio();
        }
        else
        {
            btn_audio.selected = true;
            GameManager.Instance.audioSourceManager.StopAudio();
        }
        // Only the button changes here. DataManager.OnVibrate reads this flag each time a
        // vibration is requested.
        if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            btn_vitate.selected = false;
        }
        else
        {
            btn_vitate.selected = true;
        }

    }
}
