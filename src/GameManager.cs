/*
 * Bootstraps the game. The first instance survives scene loads, initializes iOS haptics, loads
 * FairyGUI packages, sets a 1080×1920 content scale and the button click sound, then builds the
 * UIManager and the AudioSourceManager. audioSource is fetched before the manager is created
 * because AudioSourceManager reads GameManager.audioSource and AudioClips on every call. ChangeBGM
 * starts clip 0 looping, the volume is set to 40%, and the saved audio state may pause it straight
 * away.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Serialization;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    public static GameManager Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    [HideInInspector]
    public bool isInGame;


    UIManager currentUiManager;//当前使用的UI框架

    /// <summary>
    /// Keeps values serialized under the earlier field name in scenes and prefabs.
    /// </summary>
    [FormerlySerializedAs("_audioSourceManager")]  
    public AudioSourceManager audioSourceManager; //音频管理
    public AudioSource audioSource;
    public AudioClip[] AudioClips;


 
    void Awake()
    {
        // The first instance persists across scenes. Destroy takes effect at the end of the frame,
        // so a duplicate returns straight after it.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance.gameObject);

            //震动反馈
            MMVibrationManager.iOSInitializeHaptics();

        }
        else
        {

            Destroy(gameObject);
            return;
        }

        //加载初始界面包
        FairyGUI.UIPackage.AddPackage("UI/Res_Common");
        FairyGUI.UIPackage.AddPackage("UI/AudioClips");
        FairyGUI.GRoot.inst.SetContentScaleFactor(1080, 1920, FairyGUI.UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
        //短按音效
        FairyGUI.UIConfig.buttonSound = (FairyGUI.NAudioClip)FairyGUI.UIPackage.GetItemAssetByURL("ui://AudioClips/Button");
        // The same UI volume PlayAudio restores; StopAudio sets it to 0.
        FairyGUI.Stage.inst.soundVolume = 0.3f;



        //初始化UI框架
        if (currentUiManager == null)
        {
            currentUiManager = new UIManager();

            currentUiManager.MainUIManager();
        }



        //音效管理
        if (audioSourceManager == null)
        {
            audioSource = GetComponent<AudioSource>();
            audioSourceManager = new AudioSourceManager(this);
            audioSourceManager.ChangeBGM();
            audioSourceManager.ChangeVolume(40);
            audioSourceManager.ReadAudioState();//读取音频状态
        }

   






    }


}
