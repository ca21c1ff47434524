    ///<summary>
    ///获取好友列表
    ///</summary>
    public class PRIVORAGetFriendListWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///好友列表
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamClubInfo[] friends;

        ///<summary>
        ///最近好友列表
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamClubInfo[] latelyFriends;

        /// <summary>
        /// The route is the only thing identifying this request to the server, since both fields
        /// here are response fields and nothing is sent besides the route.
        /// </summary>
        public  PRIVORAGetFriendListWrapper() {
            route = "game.doubleRowMatchHandler.getFriendList";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// The base sync runs first; then both arrays are passed to the same method, and the
        /// boolean is the only thing telling the two calls apart: true for the friend list, false
        /// for the recent-friend list.
        /// </summary>
        void inner_syncToMemory() {
            base.syncToMemory(); 
            DFCGM.current.PRIVORAPlayerClub.syncDoubleRowRoomClubInfos(friends,true);
            DFCGM.current.PRIVORAPlayerClub.syncDoubleRowRoomClubInfos(latelyFriends,false);
        }
    }
    ///<summary>
    ///通知好友状态更新
    ///</summary>
    public class PRIVORANotifyFriendStateWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///好友类型
        ///</summary>
        [PRIVORAAsyncResponse]
        public int friendType;

        ///<summary>
        ///好友俱乐部Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int friendClubId;

        ///<summary>
        ///好友状态
        ///</summary>
        [PRIVORAAsyncResponse]
        public int friendState;

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// The three response integers go to a different overload of the same method used by the
        /// friend-list wrapper above, so one friend's entry is updated rather than whole lists
        /// being replaced.
        /// </summary>
        void inner_syncToMemory() {
            base.syncToMemory(); //在这里先执行同步，后续的在同步后才执行
            DFCGM.current.PRIVORAPlayerClub.syncDoubleRowRoomClubInfos(friendType, friendClubId, friendState);
        }
    }
    /// <summary>
    /// 好友列表
    /// </summary>
    public class PRIVORAFriendsListBoard : UnityEngine.MonoBehaviour {
        [UnityEngine.SerializeField]
        protected UnityEngine.RectTransform friendRectTransform;
        [UnityEngine.SerializeField]
        protected UnityEngine.RectTransform latelyRectTransform;

        [UnityEngine.SerializeField]
        protected UnityEngine.GameObject friendRectObject;
        [UnityEngine.SerializeField]
        protected UnityEngine.GameObject latelyRectObject;

        [UnityEngine.SerializeField]
        protected UnityEngine.UI.Button friendBtn;
        [UnityEngine.SerializeField]
        protected UnityEngine.UI.Button latelyBtn;
 
        /// <summary>
        /// Records which tab is showing, so a push-event refresh redraws that same tab. It starts
        /// true to match Start, which always loads the friend list first.
        /// </summary>
        bool isFriend = true;
        /// <summary>
        /// Holds the running list-building coroutine so Load can stop it before starting another.
        /// Without it, a fast tab switch could leave two coroutines adding cells at the same time.
        /// </summary>
        private System.Collections.IEnumerator loadListIEnumerator;
        void Awake() {
            inner_Awake();
        }
        void Start() {
            inner_Start();
        }
        System.Collections.IEnumerator IEloadData() {
            return inner_IEloadData();
        }
        void Load(PRIVORADoubleRowTeamClubInfo[] list, UnityEngine.RectTransform rectTransform) {
            inner_Load(list, rectTransform);
        }
        System.Collections.IEnumerator loadList(PRIVORADoubleRowTeamClubInfo[] list, UnityEngine.RectTransform rectTransform) {
            return inner_loadList(list, rectTransform);
        }
        void friendClick() {
            inner_friendClick();
        }
        void latelyClick() {
            inner_latelyClick();
        }
        void onUpdateDataChanged() {
            inner_onUpdateDataChanged();
        }
        void OnDestroy() {
            inner_OnDestroy();
        }
        void inner_Awake() {
            // All three push events share one handler, which redraws the current tab from memory.
            // They are removed by event name in OnDestroy, so the names here and there must match.
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowFriendList", onUpdateDataChanged);
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyFriendState", onUpdateDataChanged);
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleRowRoomPlayerInfosToFriends", onUpdateDataChanged);

            friendBtn.onClick.AddListener(friendClick);
            latelyBtn.onClick.AddListener(latelyClick);
        }
        void inner_Start() {
            StartCoroutine(IEloadData());
        }
        /// <summary>
        /// Waits for the request coroutine to finish. On a server error it ends without touching
        /// memory or the UI. Otherwise it stores the lists and then shows the friend list in the
        /// friend container.
        /// </summary>
        System.Collections.IEnumerator inner_IEloadData() {
            var parma = new PRIVORAGetFriendListWrapper();
            yield return StartCoroutine(parma.sync());
            if (parma.hasServerError) yield break;
            parma.syncToMemory();
            Load(DFCGM.current.PRIVORAPlayerClub.friendList, friendRectTransform);
        }
        void inner_Load(PRIVORADoubleRowTeamClubInfo[] list, UnityEngine.RectTransform rectTransform) {
            // Cancels any half-finished build first, so the rebuild below starts from a cleared
            // container.
            if (loadListIEnumerator != null) StopCoroutine(loadListIEnumerator);
            loadListIEnumerator = loadList(list, rectTransform);
            StartCoroutine(loadListIEnumerator);
        }
        System.Collections.IEnumerator inner_loadList(PRIVORADoubleRowTeamClubInfo[] list, UnityEngine.RectTransform rectTransform) {
            // The container is cleared before the length check, so an empty list leaves it empty
            // rather than showing stale cells.
            UIDFCExtend.PRIVORARemoveAllChildren(rectTransform);
            if (list.Length == 0) yield break;
            for (var i = 0; i < list.Length; i++) {
                // Creates one cell and waits a frame before the next, spreading the work out: a
                // list of 20 takes about 20 frames to fill.
                CMM.current.ui.show<PRIVORAFriendsListCell>("Prefabs/UI/DoubleRow/", rectTransform).loadData(list[i]);
                yield return new UnityEngine.WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Sets the selected marker on the friend button, hides the recent container, and reloads
        /// from the stored friend list. latelyClick mirrors this for the other tab.
        /// </summary>
        void inner_friendClick() {
            isFriend = true;
            UIDFCExtend.PRIVORAGetComponentInChildren<UnityEngine.UI.Image>(friendBtn, "isSelect").enabled = true;
            UIDFCExtend.PRIVORAGetComponentInChildren<UnityEngine.UI.Image>(latelyBtn, "isSelect").enabled = false;
            friendRectObject.SetActive(true);
            latelyRectObject.SetActive(false);
            Load(DFCGM.current.PRIVORAPlayerClub.friendList, friendRectTransform);
        }
        void inner_latelyClick() {
            isFriend = false;
            UIDFCExtend.PRIVORAGetComponentInChildren<UnityEngine.UI.Image>(friendBtn, "isSelect").enabled = false;
            UIDFCExtend.PRIVORAGetComponentInChildren<UnityEngine.UI.Image>(latelyBtn, "isSelect").enabled = true;
            friendRectObject.SetActive(false);
            latelyRectObject.SetActive(true);
            Load(DFCGM.current.PRIVORAPlayerClub.latelyFriendsList, latelyRectTransform);
        }
        /// <summary>
        /// Reuses the click handlers, so a refresh also reapplies the button markers and container
        /// visibility, not just the list contents.
        /// </summary>
        void inner_onUpdateDataChanged() {
            if (isFriend) {
                friendClick();
            } else {
                latelyClick();
            }
        }
        void inner_OnDestroy() {
            // The manager and its club object are checked first, because this can run during
            // teardown after they are gone.
            if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
                DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowFriendList");
                DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyFriendState");
                DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleRowRoomPlayerInfosToFriends");
            }
        }
    }
