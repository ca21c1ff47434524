/*
 * Keeps the microphone and speaker toggles in step with the voice state held by GMEManager, and
 * sends user changes to the server. LoadTeamData or LoadMatchData copies this club's stored flags
 * (1 means on) into GMEManager, applies them to the audio device, records the context in isMatch,
 * then sets the toggles from GMEManager. A toggle change updates GMEManager and the device, then
 * starts IEChangeOpen, which sends both flags with a team or a match request. Toggles are set only
 * when they differ from GMEManager, and the handlers act only on a difference, so loading state
 * does not send a request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GMEController : MonoBehaviour
{
    [SerializeField]
    protected Toggle TogMic;
    [SerializeField]
    protected Toggle TogSpeak;

    /// <summary>
    /// Chooses which request IEChangeOpen sends; set by the last Load call, and false before any
    /// load, so a team request is sent by default.
    /// </summary>
    private bool isMatch;

    void Start()
    {
        TogMic.onValueChanged.AddListener(onMicToggle);
        TogSpeak.onValueChanged.AddListener(onSpeakerToggle);
    }

    /// <summary>
    /// 加载队伍的数据
    /// </summary>
    public void LoadTeamData()
    {
        PRIVORADoubleRowTeamInfo teamInfo = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo;
        if (teamInfo.teamClubs != null)
        {
            // FirstOrDefault gives null when this club is not in the list; the stored state is then
            // left as it is.
            PRIVORADoubleRowTeamClubInfo teamClubInfo = teamInfo.teamClubs.FirstOrDefault(a => a.clubId == DFCGM.current.PRIVORAPlayerClub.id);
            if (teamClubInfo != null)
            {
                // SetOpen stores the wanted state that LoadData and GMEManager.OnEnterRoomComplete
                // read, while Enable applies it to the device now; both are needed to keep them
                // equal.
                GMEManager.current.SetOpenMic(teamClubInfo.isOpenMic == 1);
                GMEManager.current.EnableMic(teamClubInfo.isOpenMic == 1);
                GMEManager.current.SetOpenSpeaker(teamClubInfo.isOpenSpeaker == 1);
                GMEManager.current.EnableSpeaker(teamClubInfo.isOpenSpeaker == 1);
            }
        }
        isMatch = false;
        LoadData();
    }

    /// <summary>
    /// 加载比赛数据
    /// </summary>
    public void LoadMatchData()
    {
        PRIVORADoubleRowRoomVoiceState[] roomVoiceStates = DFCGM.current.PRIVORAPlayerClub.voiceStates;
        if (roomVoiceStates != null)
        {
            // Same as the team case, but the flags come from the club's voiceStates array instead
            // of the team's club list.
            PRIVORADoubleRowRoomVoiceState roomVoiceInfo = roomVoiceStates.FirstOrDefault(a => a.clubId == DFCGM.current.PRIVORAPlayerClub.id);
            if (roomVoiceInfo != null)
            {
                GMEManager.current.SetOpenMic(roomVoiceInfo.isOpenMic == 1);
                GMEManager.current.EnableMic(roomVoiceInfo.isOpenMic == 1);
                GMEManager.current.SetOpenSpeaker(roomVoiceInfo.isOpenSpeaker == 1);
                GMEManager.current.EnableSpeaker(roomVoiceInfo.isOpenSpeaker == 1);
            }
        }
        isMatch = true;
        LoadData();
    }

    private void LoadData()
    {
        // Setting isOn raises onValueChanged, but with a value equal to GMEManager's, so the
        // handler makes no request.
        if (TogMic.isOn != GMEManager.current.OpenMic)
        {
            TogMic.isOn = GMEManager.current.OpenMic;
        }
        if (TogSpeak.isOn != GMEManager.current.OpenSpeaker)
        {
            TogSpeak.isOn = GMEManager.current.OpenSpeaker;
        }
    }

    /// <summary>
    /// 是否打开麦克风
    /// </summary>
	private void onMicToggle(bool value)
	{
        Debug.Log("onMicToggle=" + value);
        if (value != GMEManager.current.OpenMic)
        {
            GMEManager.current.SetOpenMic(value);
            GMEManager.current.EnableMic(value);
            StartCoroutine(IEChangeOpen());
        }
    }

    /// <summary>
    /// Both current flags are sent even when only one toggle changed, so the server always gets the
    /// full pair.
    /// </summary>
    IEnumerator IEChangeOpen()
    {
        if (isMatch)
        {
            PRIVORASetDoubleRowMatchVoiceState request = new PRIVORASetDoubleRowMatchVoiceState();
            request.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            request.doubleRowTeamId = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamId;
            request.isOpenMic = GMEManager.current.OpenMic ? 1 : 0;          //是否打开麦克风 1打开 0关闭
            request.isOpenSpeaker = GMEManager.current.OpenSpeaker ? 1 : 0;      //是否打开听筒 1打开 0关闭

            yield return StartCoroutine(request.sync());
            // On a server error the coroutine stops before syncToMemory, while GMEManager, the
            // device and the toggle keep the new value.
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
        }
        else
        {
            PRIVORASetDoubleRowVoiceState request = new PRIVORASetDoubleRowVoiceState();
            request.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            // The team request reads the id from doubleRowTeamInfo, whereas the match request
            // reads PRIVORAPlayerClub.doubleRowTeamId directly.
            request.doubleRowTeamId = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId;
            request.isOpenMic = GMEManager.current.OpenMic ? 1 : 0;          //是否打开麦克风 1打开 0关闭
            request.isOpenSpeaker = GMEManager.current.OpenSpeaker ? 1 : 0;      //是否打开听筒 1打开 0关闭

            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
        }
    }

    private void onSpeakerToggle(bool value)
	{
        Debug.Log("onSpeakerToggle=" + value);
        if (value != GMEManager.current.OpenSpeaker)
        {
            GMEManager.current.SetOpenSpeaker(value);
            GMEManager.current.EnableSpeaker(value);
            StartCoroutine(IEChangeOpen());
        }
    }
}
