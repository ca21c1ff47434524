/*
 * Wraps the ITMGContext voice SDK as a lazily created singleton kept across scene loads. Callers
 * Init with a user id, then EnterRoom with an auth buffer built from the app id, room, user and
 * key, and Update polls the context every frame. OpenMic and OpenSpeaker hold the wanted device
 * state apart from the device, so OnEnterRoomComplete can reapply them once a room is entered.
 * Entering or leaving a room also lowers or restores sound effect volume through CMM.
 */
using System;
using TencentMobileGaming;
using UnityEngine;

public class GMEManager : MonoBehaviour
{
    private static GMEManager current_;

    private string sdkAppId = "YOUR_SDK_APP_ID";
    private string authKey = "YOUR_AUTH_KEY";
    private const string OBJ_NAME = "_GMEManager";

    /// <summary>
    /// Reuses an object named OBJ_NAME if one exists, otherwise creates a hidden one that survives
    /// scene loads, then adds a GMEManager component to it.
    /// </summary>
    public static GMEManager current
    {
        get
        {
            if (!current_)
            {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<GMEManager>();
            }
            return current_;
        }
    }

    // Use this for initialization
    private void Start()
    {
        ITMGContext.GetInstance().OnEnterRoomCompleteEvent += OnEnterRoomComplete;
        ITMGContext.GetInstance().OnExitRoomCompleteEvent += OnExitRoomComplete;
    }

    //PInit
    public void Init(long userId)
    {
        string openId = userId.ToString();
        // A non-OK result is only logged; the method returns nothing, so callers cannot tell it
        // failed.
        int ret = ITMGContext.GetInstance().Init(sdkAppId, openId);
        if (ret != QAVError.OK)
        {
            Debug.Log(string.Format("Init Failed {0}", ret));
            return;
        }
    }

    //PUninit
    public void Uninit()
    {
        ITMGContext.GetInstance().Uninit();
    }

    //EnterRoom
    public void EnterRoom(long userId, string roomId)
    {
        // The guard makes repeated calls while in a room do nothing, and the same holds for
        // ExitRoom when not in a room.
        if (!ITMGContext.GetInstance().IsRoomEntered())
        {
            string openId = userId.ToString();
            byte[] buffer = GetAuthBuffer(sdkAppId, openId, roomId, authKey);
            ITMGRoomType roomType = ITMGRoomType.ITMG_ROOM_TYPE_FLUENCY;   //enterRoomType
            ITMGContext.GetInstance().EnterRoom(roomId, roomType, buffer);
            // Sound effects drop to 0.1 while in voice and go back to 1.0 in ExitRoom.
            CMM.current.SetSoundEffectVolume(0.1f);
        }
    }

    //ExitRoom
    public void ExitRoom()
    {
        if (ITMGContext.GetInstance().IsRoomEntered())
        {
            ITMGContext.GetInstance().ExitRoom();
            CMM.current.SetSoundEffectVolume(1.0f);
        }
    }

    public void EnableMic(bool value)
    {
        ITMGContext.GetInstance().GetAudioCtrl().EnableMic(value);
    }

    public void EnableSpeaker(bool value)
    {
        ITMGContext.GetInstance().GetAudioCtrl().EnableSpeaker(value);
    }

    public void SetMicVolume(int value)
    {
        ITMGContext.GetInstance().GetAudioCtrl().SetMicVolume(value);
    }

    public void SetSpeakerVolume(int value)
    {
        ITMGContext.GetInstance().GetAudioCtrl().SetSpeakerVolume(value);
    }

    void OnEnterRoomComplete(int err, string errInfo)
    {
        Debug.Log("enterroom" + err);
        // Zero means success; the stored flags are reapplied so choices made before entering take
        // effect in the room.
        if (err == 0)
        {
            EnableMic(OpenMic);
            EnableSpeaker(OpenSpeaker);
        }
    }

    void OnExitRoomComplete()
    {
        Debug.Log("ExitRoom");
    }

    byte[] GetAuthBuffer(string sdkAppID, string userID, string roomID, string authKey)
    {
        string key = "";
        key = authKey;
        // sdkAppID must parse as an Int32, or Int32.Parse throws before any room is entered.
        return QAVAuthBuffer.GenAuthBuffer(Int32.Parse(sdkAppID), roomID, userID, key);
    }

    public bool OpenMic { get; private set; }

    public void SetOpenMic(bool value) { OpenMic = value; }

    public bool OpenSpeaker { get; private set; }

    public void SetOpenSpeaker(bool value) { OpenSpeaker = value; }


    void Update()
    {
        ITMGContext.GetInstance().Poll();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        Debug.Log("OnApplicationFocus " + hasFocus);
        // The SDK is paused when the app loses focus and resumed when it regains it.
        if (hasFocus)
            ITMGContext.GetInstance().Resume();
        else
            ITMGContext.GetInstance().Pause();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause " + pauseStatus);
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy");
        //Uninit
        Uninit();

        // Handlers are removed because the context outlives this component.
        ITMGContext.GetInstance().OnExitRoomCompleteEvent -= OnExitRoomComplete;
        ITMGContext.GetInstance().OnEnterRoomCompleteEvent -= OnEnterRoomComplete;
    }
}
