// Stand-in for the Tencent GME voice SDK (namespace TencentMobileGaming): no voice server here, so entering a room completes, on the next Poll, with the error ERR_NO_SERVER and no room is entered.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace TencentMobileGaming
{
    /// <summary>Result codes.</summary>
    public static class QAVError
    {
        public const int OK = 0;
        /// <summary>The voice server could not be reached (this stand-in has none), or the context is not in the needed state.</summary>
        public const int ERR_NO_SERVER = 1;
    }

    /// <summary>Audio quality of a voice room.</summary>
    public enum ITMGRoomType
    {
        ITMG_ROOM_TYPE_FLUENCY = 1
    }

    public delegate void QAVEnterRoomComplete(int result, string errorInfo);

    public delegate void QAVExitRoomComplete();

    /// <summary>The authentication buffer a room entry carries.</summary>
    public static class QAVAuthBuffer
    {
        /// <summary>App, room and user IDs, then an HMAC-SHA256 of them keyed with the app's key.</summary>
        public static byte[] GenAuthBuffer(int appId, string roomId, string openId, string key)
        {
            byte[] body = Encoding.UTF8.GetBytes(appId + "\n" + roomId + "\n" + openId);
            byte[] mac;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? string.Empty)))
            {
                mac = hmac.ComputeHash(body);
            }
            var buffer = new byte[body.Length + mac.Length];
            Buffer.BlockCopy(body, 0, buffer, 0, body.Length);
            Buffer.BlockCopy(mac, 0, buffer, body.Length, mac.Length);
            return buffer;
        }
    }

    /// <summary>Microphone and speaker switches and volumes; kept as values, no device is used.</summary>
    public class ITMGAudioCtrl
    {
        public bool MicEnabled { get; private set; }
        public bool SpeakerEnabled { get; private set; }
        public int MicVolume { get; private set; } = 100;
        public int SpeakerVolume { get; private set; } = 100;

        public int EnableMic(bool isEnabled)
        {
            MicEnabled = isEnabled;
            return QAVError.OK;
        }

        public int EnableSpeaker(bool isEnabled)
        {
            SpeakerEnabled = isEnabled;
            return QAVError.OK;
        }

        public int SetMicVolume(int volume)
        {
            MicVolume = volume;
            return QAVError.OK;
        }

        public int SetSpeakerVolume(int volume)
        {
            SpeakerVolume = volume;
            return QAVError.OK;
        }
    }

    /// <summary>The voice context: one per program. Results of room calls are delivered as events from Poll.</summary>
    public class ITMGContext
    {
        private static readonly ITMGContext instance_ = new ITMGContext();

        private readonly ITMGAudioCtrl audioCtrl_ = new ITMGAudioCtrl();
        private readonly Queue<Action> pending_ = new Queue<Action>();
        private bool initialized_;
        private bool paused_;

        public event QAVEnterRoomComplete OnEnterRoomCompleteEvent;
        public event QAVExitRoomComplete OnExitRoomCompleteEvent;

        public static ITMGContext GetInstance()
        {
            return instance_;
        }

        /// <summary>Sets the context up for the app and user; needs no server.</summary>
        public int Init(string sdkAppId, string openId)
        {
            initialized_ = true;
            return QAVError.OK;
        }

        public int Uninit()
        {
            initialized_ = false;
            pending_.Clear();
            return QAVError.OK;
        }

        /// <summary>Delivers the results waiting since the last call.</summary>
        public void Poll()
        {
            while (pending_.Count > 0)
            {
                pending_.Dequeue()();
            }
        }

        public int Pause()
        {
            paused_ = true;
            return QAVError.OK;
        }

        public int Resume()
        {
            paused_ = false;
            return QAVError.OK;
        }

        /// <summary>Asks the voice server for the room: with no server here the entry completes with ERR_NO_SERVER.</summary>
        public int EnterRoom(string roomId, ITMGRoomType roomType, byte[] authBuffer)
        {
            if (!initialized_)
            {
                return QAVError.ERR_NO_SERVER;
            }
            pending_.Enqueue(() =>
            {
                if (OnEnterRoomCompleteEvent != null)
                {
                    OnEnterRoomCompleteEvent(QAVError.ERR_NO_SERVER, "no voice server to enter room " + roomId);
                }
            });
            return QAVError.OK;
        }

        /// <summary>Leaves the room; no room is ever entered here, so there is nothing to leave.</summary>
        public int ExitRoom()
        {
            return QAVError.ERR_NO_SERVER;
        }

        public bool IsRoomEntered()
        {
            return false;
        }

        public ITMGAudioCtrl GetAudioCtrl()
        {
            return audioCtrl_;
        }
    }
}
