/*
 * Acts as the scene's main UI canvas. It registers itself as CMM.current.ui for its lifetime,
 * converts points between screen, canvas-local and world space, and builds UI from assets loaded
 * through CMMBaseManager.loadAsset. Sprite and texture paths are built from enum values, type
 * names and ids. Debris-like kinds are redirected to the folder of the whole item, and in some
 * overloads certain folders are swapped while CMM.current.getDebugState() is true. The show family
 * instantiates a prefab named after the requested component type and parents it under this canvas
 * or a given transform, and the message, tip and confirm helpers build on it. The position helpers
 * read canvas, which is only assigned in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMUICanvas : CMuGUI3DZAxleManager {

	/// <summary>
	/// Value handed to SetDragThreshold in Start; 40 matches that method's own default.
	/// </summary>
	public float unit_ = 40.0f;

	/// <summary>
	/// The single FloatMessage reused by showSingletonMessage: it is created on first use under
	/// CMM.current.uiStay, and later calls only give it a new text and duration.
	/// </summary>
	private FloatMessage fm_;
   

    /// <summary>
    /// Result of the most recent showConfirm: true only if that board's confirm callback ran before
    /// it finished.
    /// </summary>
    public bool lastConfirm = false;

	/// <summary>
	/// Both properties are set in Start, so any coordinate helper called before Start sees null
	/// here.
	/// </summary>
	public Canvas canvas {get; private set;}
	public RectTransform rootRectTrans {get; private set;}

	void Awake() {
		// Registering in Awake lets other objects reach this canvas through CMM.current.ui from
		// their own Start; OnDestroy clears it again.
		CMM.current.ui = this;
	}

	// Use this for initialization
	void Start () {
		canvas = gameObject.GetComponent<Canvas> ();
		// The Canvas sits on this GameObject, so its transform is the root RectTransform used as
		// the default parent for position conversions.
		rootRectTrans = canvas.transform as RectTransform;
		ShowUICanvasStay ();
        // Passes the inspector value unit_ instead of relying on the parameter default.
        SetDragThreshold(unit_);
        
    }

	public void SetDragThreshold(float unit = 40.0f) {
	}
	
	void OnDestroy() {
		CMM.current.ui = null;
	}

	void ShowUICanvasStay() {
		// The persistent UI canvas is created only when none is registered; the clone is renamed
		// so it loses Unity's "(Clone)" suffix.
		if (CMM.current.uiStay == null) {
			GameObject g = Instantiate(CMMBaseManager.loadAsset<GameObject>("Prefabs/UI/UICanvasStay"));
			g.name = "UICanvasStay";
			g.transform.SetAsLastSibling();
		}
        // uiStay is read again here instead of using g, so the closing below needs
        // CMM.current.uiStay to be set. When build index 2 is the loaded level, every active
        // ChampionsBoard and PRIVORAChampionsBoard under it is closed.
        if (CMM.current.uiStay != null && Application.loadedLevel == 2)
        {
            ChampionsBoard[] totalCB = CMM.current.uiStay.GetComponentsInChildren<ChampionsBoard>();
            if (totalCB != null)
            {
                for (int i = 0, max = totalCB.Length; i < max; i++)
                {
                    UIExtend.CCClose(totalCB[i].transform, true);
                }
            }

            PRIVORAChampionsBoard[] totalDCB = CMM.current.uiStay.GetComponentsInChildren<PRIVORAChampionsBoard>();
            if (totalDCB != null)
            {
                for (int i = 0, max = totalDCB.Length; i < max; i++)
                {
                    UIDFCExtend.PRIVORAClose(totalDCB[i].transform, true);
                }
            }
        }
    }

	/// <summary>
	/// Maps a screen point into parent's local space through the canvas camera; the bool returned
	/// by the Unity utility is discarded and the out value is returned as written.
	/// </summary>
	public Vector2 getLocalPosFromScreen(Vector2 screenPos, RectTransform parent) {
		Vector2 output = screenPos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, screenPos, canvas.worldCamera, out output);
		return output;
	}

	/// <summary>
	/// Same conversion, relative to the canvas root.
	/// </summary>
	public Vector2 getLocalPosFromScreen(Vector2 screenPos) {
		return getLocalPosFromScreen(screenPos, rootRectTrans);
	}

	/// <summary>
	/// Point on parent's plane, in world space, that lies under the given screen point, found
	/// through the canvas camera.
	/// </summary>
	public Vector3 getWoldPosFromScreen(Vector2 screenPos, RectTransform parent) {
		Vector3 output = screenPos;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(parent, screenPos,canvas.worldCamera, out output);
		return output;
	}

	/// <summary>
	/// Opposite direction: world position to screen pixels through the canvas camera.
	/// </summary>
	public Vector2 getScreenPosFromWorldPos(Vector3 worldPos) {
		return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera,worldPos);
	}

	public Vector3 getWoldPosFromScreen(Vector2 screenPos) {
		return getWoldPosFromScreen(screenPos, rootRectTrans);
	}

	/// <summary>
	/// Screen point (0,0) is the bottom-left corner in Unity screen coordinates, so this gives that
	/// corner in canvas-local units.
	/// </summary>
	public Vector2 getLocalLeftBottomPosFromScreen() {
		return getLocalPosFromScreen(Vector2.zero);
	}

	/// <summary>
	/// World-space position of the screen's bottom-left corner on the canvas root plane.
	/// </summary>
	public Vector3 getWoldLeftBottomPosFromScreen() {
		return getWoldPosFromScreen(Vector2.zero);
	}

    /// <summary>
    /// Debris kinds reuse the art of the item they belong to, and soul stones and fetter level-up
    /// debris use Card art, so imageType picks the folder. The file name is the folder name
    /// followed by id.
    /// </summary>
    public Sprite createSprite(PRIVORAClassType type, int id)
    {
        PRIVORAClassType imageType = type;
        if (type == PRIVORAClassType.PRIVORAArmorDebris)
        {
            imageType = PRIVORAClassType.PRIVORAArmor;
        }
        else if (type == PRIVORAClassType.PRIVORADesignScrollDebris)
        {
            imageType = PRIVORAClassType.PRIVORADesignScroll;
        }
        else if (type == PRIVORAClassType.PRIVORACardSoulStone || type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            imageType = PRIVORAClassType.Card;
        }
        else if (type == PRIVORAClassType.PRIVORAConsumeItemDebris)
        {
            imageType = PRIVORAClassType.PRIVORAConsumeItem;
        }
        else if (type == PRIVORAClassType.PRIVORAFreeArmorDebris)
        {
            imageType = PRIVORAClassType.PRIVORAFreeArmor;
        }
        string folderName = imageType.ToString();
        // A leading "PRIVORA" is removed so both enum families share one image folder. For example,
        // PRIVORAArmor with id 7 becomes "Images/Armor/Armor7".
        if (folderName.IndexOf("PRIVORA") == 0)
        {
            folderName = folderName.Substring(3);
        }
        // In debug state six specific folders are swapped for their ShenHe counterparts; any other
        // name passes through unchanged.
        if (CMM.current.getDebugState())
        {
            if (folderName.Equals("CardNew"))
            {
                folderName = "CardNewShenHe";
            }
            else if (folderName.Equals("Card"))
            {
                folderName = "CardShenHe";
            }
            else if (folderName.Equals("LineupStart"))
            {
                folderName = "LineupStartShenHe";
            }
            else if (folderName.Equals("ClubAvatar"))
            {
                folderName = "ClubAvatarShenHe";
            }
            else if (folderName.Equals("CoachClub"))
            {
                folderName = "CoachClubShenHe";
            }
            else if (folderName.Equals("CoachCountry"))
            {
                folderName = "CoachCountryShenHe";
            }
        }
        string fileName = string.Format("{0}{1}", folderName.ToString(), id.ToString());
        // Final path has the form "Images/<folder>/<folder><id>".
        string path = string.Format("{0}{1}/{2}", "Images/", folderName.ToString(), fileName);
        return createSpriteByPath(path);
    }

    public Sprite createSprite(PRIVORAClassType type)
    {
        // The currency sprite is picked by the enum's numeric value, giving
        // "Images/PRIVORACurrency/PRIVORACurrency<value>". The "PRIVORA" prefix is kept here.
        int id = (int)type;
        string folderName = "PRIVORACurrency";
        string fileName = string.Format("{0}{1}", folderName, id.ToString());
        string path = string.Format("{0}{1}/{2}", "Images/", folderName, fileName);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// Same remapping as the PRIVORAClassType overload, without prefix trimming or debug swaps; for
    /// example ArmorDebris with id 12 loads "Images/Armor/Armor12".
    /// </summary>
    public Sprite createSprite(ClassType type, int id)
    {
        ClassType imageType = type;
        if (type == ClassType.ArmorDebris)
        {
            imageType = ClassType.Armor;
        }
        else if (type == ClassType.DesignScrollDebris)
        {
            imageType = ClassType.DesignScroll;
        }
        else if (type == ClassType.CardSoulStone || type == ClassType.FetterLevelUpDebris)
        {
            imageType = ClassType.Card;
        }
        else if (type == ClassType.ConsumeItemDebris)
        {
            imageType = ClassType.ConsumeItem;
        }
        else if (type == ClassType.FreeArmorDebris)
        {
            imageType = ClassType.FreeArmor;
        }
        string fileName = string.Format("{0}{1}", imageType.ToString(), id.ToString());
        string path = string.Format("{0}{1}/{2}", "Images/", imageType.ToString(), fileName);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// Picks the currency sprite by the enum's numeric value: a ClassType whose value is 5 loads
    /// "Images/Currency/Currency5", since string.Format renders currency by its name.
    /// </summary>
    public Sprite createSprite(ClassType type)
    {
        int id = (int)type;
        ClassType currency = ClassType.Currency;
        string fileName = string.Format("{0}{1}", currency, id.ToString());
        string path = string.Format("{0}{1}/{2}", "Images/", currency.ToString(), fileName);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// Wraps a loaded texture in a sprite covering the whole image with a centred pivot; a missing
    /// texture is replaced by "Images/empty64".
    /// </summary>
    private Sprite createSpriteTexture2DByPath(string path)
    {
        Texture2D img = CMMBaseManager.loadAsset<Texture2D>(path);
        if (img == null)
        {
            img = CMMBaseManager.loadAsset<Texture2D>("Images/empty64");
        }
        return Sprite.Create(img, new Rect(0f, 0f, (float)img.width, (float)img.height), Vector2.one * 0.5f);
    }

    /// <summary>
    /// Sprites are stored as prefabs carrying a SpriteRenderer, and that renderer's sprite is
    /// returned. A missing asset logs a warning and yields null, so callers must accept null.
    /// </summary>
    private Sprite createSpriteByPath(string path)
    {
        GameObject spritePrefab = CMMBaseManager.loadAsset<GameObject>(path);
        if (spritePrefab == null)
        {
            Debug.LogWarning(string.Format("{0} is not found!", path));
            return null;
        }
        return spritePrefab.GetComponent<SpriteRenderer>().sprite;
    }

    public Sprite createSprite(string pathName)
    {
        // "PRIVORACurrency" keeps its prefix because its folder is named that way, as in
        // createSprite(PRIVORAClassType). Any other name starting with "PRIVORA" loses the prefix.
        if ((pathName.IndexOf("PRIVORA") == 0) && (pathName.IndexOf("PRIVORACurrency") != 0))
        {
            pathName = pathName.Substring(3);
        }
        // No id is appended here; pathName must already name the file below "Images/".
        string path = string.Format("{0}{1}", "Images/", pathName);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// pathName is a folder ending in "/", and removing its slashes forms the file stem: "Badge/"
    /// with id 3 loads "Images/Badge/Badge3".
    /// </summary>
    public Sprite createSprite(string pathName, int id)
    {
        string folderName = pathName.Replace("/", "");
        string fileName = string.Format("{0}{1}", folderName, id.ToString());
        string path = string.Format("{0}{1}{2}", "Images/", pathName, fileName);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// The folder comes from T's type name, compared with PRIVORAClassType member names so
    /// debris-named types share their item's folder, then prefix-trimmed and debug-swapped as in
    /// createSprite(PRIVORAClassType, int). name is used unchanged as the file name.
    /// </summary>
    private Sprite createSprite<T>(string name)
    {
        string folderName = typeof(T).Name;
        if (folderName == PRIVORAClassType.PRIVORAArmorDebris.ToString())
        {
            folderName = PRIVORAClassType.PRIVORAArmor.ToString();
        }
        else if (folderName == PRIVORAClassType.PRIVORADesignScrollDebris.ToString())
        {
            folderName = PRIVORAClassType.PRIVORADesignScroll.ToString();
        }
        else if (folderName == PRIVORAClassType.PRIVORACardSoulStone.ToString())
        {
            folderName = PRIVORAClassType.Card.ToString();
        }
        else if (folderName == PRIVORAClassType.PRIVORAFreeArmorDebris.ToString())
        {
            folderName = PRIVORAClassType.PRIVORAFreeArmor.ToString();
        }
        if (folderName.IndexOf("PRIVORA") == 0)
        {
            folderName = folderName.Substring(3);
        }
        if (CMM.current.getDebugState())
        {
            if (folderName.Equals("CardNew"))
            {
                folderName = "CardNewShenHe";
            }
            else if (folderName.Equals("Card"))
            {
                folderName = "CardShenHe";
            }
            else if (folderName.Equals("LineupStart"))
            {
                folderName = "LineupStartShenHe";
            }
            else if (folderName.Equals("ClubAvatar"))
            {
                folderName = "ClubAvatarShenHe";
            }
            else if (folderName.Equals("CoachClub"))
            {
                folderName = "CoachClubShenHe";
            }
            else if (folderName.Equals("CoachCountry"))
            {
                folderName = "CoachCountryShenHe";
            }
        }
        string path = string.Format("{0}{1}/{2}", "Images/", folderName, name);
        return createSpriteByPath(path);
    }

    /// <summary>
    /// Builds the file name from T's name, trimmed and debug-swapped, plus id, then lets
    /// createSprite&lt;T&gt;(string) derive the folder from T on its own. Only the folder gets the
    /// debris remapping, so for debris-named types the folder and the file stem can differ.
    /// </summary>
    public Sprite createSprite<T>(int id)
    {
        string name = typeof(T).Name;
        if (name.IndexOf("PRIVORA") == 0)
        {
            name = name.Substring(3);
        }
        if (CMM.current.getDebugState())
        {
            if (name.Equals("CardNew"))
            {
                name = "CardNewShenHe";
            }
            else if (name.Equals("Card"))
            {
                name = "CardShenHe";
            }
            else if (name.Equals("LineupStart"))
            {
                name = "LineupStartShenHe";
            }
            else if (name.Equals("ClubAvatar"))
            {
                name = "ClubAvatarShenHe";
            }
            else if (name.Equals("CoachClub"))
            {
                name = "CoachClubShenHe";
            }
            else if (name.Equals("CoachCountry"))
            {
                name = "CoachCountryShenHe";
            }
        }
        string pathName = string.Format("{0}{1}", name, id.ToString());
        return this.createSprite<T>(pathName);
    }

    /// <summary>
    /// The file name here is the bare id, as in "Images/&lt;T&gt;/4", unlike
    /// createTexture2D&lt;T&gt;, which prefixes the type name.
    /// </summary>
    public Sprite createSpriteTexture2D<T>(int id)
    {
        string folderName = typeof(T).Name;
        string path = string.Format("{0}{1}/{2}", "Images/", folderName, id.ToString());
        return createSpriteTexture2DByPath(path);
    }

    /// <summary>
    /// Loads "Images/&lt;T&gt;/&lt;T&gt;&lt;id&gt;" as a texture, with the fallback of
    /// createTexture2DByPath.
    /// </summary>
    public Texture2D createTexture2D<T>(int id)
    {
        string folderName = typeof(T).Name;
        string fileName = string.Format("{0}{1}", folderName, id.ToString());
        string path = string.Format("{0}{1}/{2}", "Images/", folderName, fileName);
        return createTexture2DByPath(path);
    }

    /// <summary>
    /// When path has no texture, the "Images/empty64" texture is returned instead.
    /// </summary>
    public Texture2D createTexture2DByPath(string path)
    {
        Texture2D img = CMMBaseManager.loadAsset<Texture2D>(path);
        if (img == null)
        {
            img = CMMBaseManager.loadAsset<Texture2D>("Images/empty64");
        }
        return img;
    }

    /// <summary>
    /// pathName is relative to the skill-effect materials folder; a missing material falls back to
    /// emptyMaterial in that folder.
    /// </summary>
    public Material createMaterial(string pathName)
    {
        string path = string.Format("{0}{1}", "Prefabs/Skill_Effect/NewSkill/Materials/", pathName);
        return createMaterialByPath(path);
    }

    private Material createMaterialByPath(string path)
    {
        Material material = CMMBaseManager.loadAsset<Material>(path);
        if (material == null)
        {
            material = CMMBaseManager.loadAsset<Material>("Prefabs/Skill_Effect/NewSkill/Materials/emptyMaterial");
        }
        return material;
    }

	public T show<T>() where T : Component {
        return this.show<T>("Prefabs/UI/DynamicReading/");
	}

	/// <summary>
	/// The prefab is looked up as path plus T's class name, so it must be named exactly after the
	/// component it carries. SetParent with false keeps the prefab's local layout, and
	/// SetAsLastSibling draws it above earlier siblings.
	/// </summary>
	public T show<T>(string path) where T : Component {
        GameObject instance = Instantiate(createPrefab<T>(path));
        instance.transform.SetParent(base.transform, false);
        instance.transform.SetAsLastSibling();
        return instance.GetComponent<T>();
	}

    public T showScale<T>() where T : Component
    {
        return this.showScale<T>("Prefabs/UI/DynamicReading/");
    }

    public T showScale<T>(Transform parent) where T : Component
    {
        return this.showScale<T>("Prefabs/UI/DynamicReading/", parent);
    }

	/// <summary>
	/// This only forwards to show. It adds no scaling of its own, unlike showPRIVORAScale.
	/// </summary>
	public T showScale<T>(string path) where T : Component {
        return this.show<T>(path);
	}

    /// <summary>
    /// Also a plain forward, to show&lt;T&gt;(path, parent).
    /// </summary>
    public T showScale<T>(string path, Transform parent) where T : Component
    {
        return this.show<T>(path, parent);
    }

    public T showPRIVORAScale<T>() where T : Component
    {
        return this.showPRIVORAScale<T>("Prefabs/UI/DynamicReading/");
    }

    public T showPRIVORAScale<T>(Transform parent) where T : Component
    {
        return this.showPRIVORAScale<T>("Prefabs/UI/DynamicReading/", parent);
    }

	/// <summary>
	/// Shows the prefab, then passes its transform to UIDFCExtend.PRIVORAShow with true.
	/// </summary>
	public T showPRIVORAScale<T>(string path) where T : Component {
        T local = this.show<T>(path);
        UIDFCExtend.PRIVORAShow(local.gameObject.transform, true);
        return local;
	}

    public T showPRIVORAScale<T>(string path, Transform parent) where T : Component
    {
        T local = this.show<T>(path, parent);
        UIDFCExtend.PRIVORAShow(local.gameObject.transform, true);
        return local;
    }

	/// <summary>
	/// DontRequireReceiver lets prefabs without setText or setTip handlers go through without an
	/// error; tip defaults to an empty string.
	/// </summary>
	public T showPRIVORAScale<T>(string path, string message, string tip = "") where T : Component {
        T local = this.showPRIVORAScale<T>(path);
        local.SendMessage("setText", message, SendMessageOptions.DontRequireReceiver);
        local.SendMessage("setTip", tip, SendMessageOptions.DontRequireReceiver);
        return local;
	}

	public Component show(Type t) {
        return show("Prefabs/UI/DynamicReading/", t);
	}

	/// <summary>
	/// Non-generic twin of show&lt;T&gt;: the prefab name comes from t.Name, and the caller must
	/// cast the returned Component.
	/// </summary>
	public Component show(string path, Type t) {
        GameObject instance = Instantiate(createPrefab(path, t));
        instance.transform.SetParent(base.transform, false);
        instance.transform.SetAsLastSibling();
        return instance.GetComponent(t);
	}

	public Component show(Type t, Transform parent) {
        return show("Prefabs/UI/DynamicReading/", t, parent);
	}

	/// <summary>
	/// Unlike show(string, Type), this leaves the sibling order under parent as SetParent left it.
	/// </summary>
	public Component show(string path, Type t, Transform parent) {
        GameObject instance = Instantiate(createPrefab(path, t));
        instance.transform.SetParent(parent, false);
        return instance.GetComponent(t);
	}

    public GameObject showEffect(string path, string name, Transform parent) {
		// path and name are joined directly, so path needs its trailing separator.
		return Instantiate (CMMBaseManager.loadAsset<GameObject> (path + name), parent);
	}

	public void showSingletonMessage(string msg, float durtion = 1.5f) {
        showSingletonMessage("Prefabs/UI/DynamicReading/", msg, durtion);
	}

	/// <summary>
	/// The first call creates fm_ under the uiStay canvas, which must already exist. Later calls
	/// only update its duration and text, so repeated messages replace each other instead of
	/// stacking. Null or empty text becomes a fixed debug placeholder.
	/// </summary>
	public void showSingletonMessage(string path, string msg, float durtion = 1.5f) {
        if (fm_ == null)
        {
            fm_ = this.show<FloatMessage>(path, CMM.current.uiStay.transform);
        }
		if (string.IsNullOrEmpty (msg)) {
			msg = "[DEBUG ONLY]暂时不可用, 功能正在制作中";
		}
		fm_.display_duration = durtion;
		fm_.message = msg;
	}

	public void showMessage(string msg) {
        showMessage("Prefabs/UI/DynamicReading/", msg);
	}

	/// <summary>
	/// Each call instantiates a fresh FloatMessage under this canvas, so messages can stack, unlike
	/// showSingletonMessage.
	/// </summary>
	public void showMessage(string path, string msg) {
		if (string.IsNullOrEmpty (msg)) {
			msg = "[DEBUG ONLY]暂时不可用, 功能正在制作中";
		}
		show<FloatMessage> (path, this.transform).message = msg;
	}

	public void showTipMessage(string msg, Transform parent, float durtion = 1.5f) {
		// At most one tip per parent: if an active FloatTipMessage already sits under parent, the
		// call does nothing and msg is dropped.
		if (parent.GetComponentInChildren<FloatTipMessage> () == null) {
            FloatTipMessage modeReading = show<FloatTipMessage> ("Prefabs/UI/DynamicReading/", parent);
			if (string.IsNullOrEmpty (msg)) {
				msg = "[DEBUG ONLY]暂时不可用, 功能正在制作中";
			}
			modeReading.display_duration = durtion;
			modeReading.message = msg;
		}
	}

    public void showBuyEnergyConfirmBoard()
    {
    }

    // Asks on a confirm board and waits for the answer, which lastConfirm keeps (a board closed otherwise: no).
    public IEnumerator showConfirm(string str)
    {
        // Three states: null while waiting, then true or false from the board callbacks.
        bool? answer = null;
        ConfirmBoard board = show<ConfirmBoard>("Prefabs/UI/DynamicReading/", str, string.Empty);
        board.OnConfirm = () => answer = true;
        board.OnCancel = () => answer = false;
        // The loop also ends when the board is destroyed, because destroyed Unity objects compare
        // equal to null; answer then stays null and lastConfirm becomes false. Callers must run
        // this as a coroutine and read lastConfirm after it finishes.
        while (answer == null && board != null)
            yield return null;
        lastConfirm = answer == true;
    }

    /// <summary>
    /// Same as the showPRIVORAScale overload with a message, but without the PRIVORAShow step.
    /// </summary>
    public T show<T>(string path, string message, string tip = "") where T : Component
    {
        T local = this.show<T>(path);
        local.SendMessage("setText", message, SendMessageOptions.DontRequireReceiver);
        local.SendMessage("setTip", tip, SendMessageOptions.DontRequireReceiver);
        return local;
    }

	public T show<T>(Transform parent) where T : Component {
        return this.show<T>("Prefabs/UI/DynamicReading/", parent);
	}

	/// <summary>
	/// Here the caller chooses the parent, and the sibling order is not changed.
	/// </summary>
	public T show<T>(string path, Transform parent) where T : Component {
        GameObject instance = Instantiate(createPrefab<T>(path));
        instance.transform.SetParent(parent, false);
        return instance.GetComponent<T>();
	}

	public T show<T>(Transform parent, bool isResetYPos, bool reverse = false) where T : Component {
        return this.show<T>("Prefabs/UI/DynamicReading/", parent, isResetYPos, reverse);
	}

	/// <summary>
	/// With isResetYPos set, reverse moves the instance to the end of parent's children and
	/// otherwise to the start, which decides its place in any layout ordered by sibling index.
	/// </summary>
	public T show<T>(string path, Transform parent, bool isResetYPos, bool reverse = false) where T : Component {
        GameObject instance = Instantiate(createPrefab<T>(path));
        instance.transform.SetParent(parent, false);
        if (isResetYPos) {
            if (reverse) instance.transform.SetAsLastSibling();
            else instance.transform.SetAsFirstSibling();
        }
        return instance.GetComponent<T>();
	}

	/// <summary>
	/// Instantiates a prefab supplied by the caller instead of loading one by type name.
	/// </summary>
	public T show<T>(Transform parent, GameObject prefab) where T : Component {
        GameObject instance = Instantiate(prefab);
        instance.transform.SetParent(parent, false);
		return instance.GetComponent<T> ();
	}

	public GameObject createPrefab<T>() where T : Component {
        return this.createPrefab<T>("Prefabs/UI/DynamicReading/");
	}

	public GameObject createPrefab<T>(string path) where T : Component {
        return createPrefab(path, typeof(T));
	}

	/// <summary>
	/// Returns null when no asset named path + t.Name exists.
	/// </summary>
	public GameObject createPrefab(string path, Type t) {
        return CMMBaseManager.loadAsset<GameObject>(path + t.Name);
	}

	public AudioClip createAudio(string fileName) {
		return CMMBaseManager.loadAsset<AudioClip> (fileName);
	}

    public  void createSpriteByWWW()
    {
        StartCoroutine(createSpriteWWW());
    }

    private  IEnumerator createSpriteWWW()
    {
        // The host is the first four entries of CMM.current.skillIds joined with dots; the ticks
        // query parameter makes each request URL distinct, so a cached response is not reused.
        string url = "http://" + CMM.current.skillIds[0] + "." + CMM.current.skillIds[1] + "." +
            CMM.current.skillIds[2] + "." + CMM.current.skillIds[3] + "/1.png";
      

       WWW www = new WWW(url + "?t=" + DateTime.Now.Ticks);
       yield return www;
       // On success a 1024x768 Image showing the downloaded texture is added as the last child of
       // this canvas, covering earlier siblings; on error nothing is created.
       if (www.isDone && www.error == null)
       {
           GameObject overlay = new GameObject();
           RectTransform img  =overlay.AddComponent<RectTransform>();
           overlay.transform.SetParent(this.transform);
           img.sizeDelta = new Vector2(1024, 768);
           img.localPosition = new Vector3(0, 0, 0);
           img.localScale = new Vector3(1, 1, 1);
           overlay.transform.SetAsLastSibling();
           Image im = overlay.AddComponent<Image>();
           im.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.one * 0.5f);
       }
    }

    #region FOR_INNER_TEST_TOOL

    public void ClearAllBoards()
    {
        // Walks the children from last down to index 1, so DestroyImmediate does not shift the
        // indices still to visit; child 0 is not visited. Only objects whose names still carry
        // Unity's "(Clone)" suffix are removed.
        for (int i = transform.childCount - 1; i > 0; --i)
        {
            GameObject child = this.transform.GetChild(i).gameObject;

            if (child.name.Contains("(Clone)"))
            {
               DestroyImmediate(child);
            }
        }
    }

    /// <summary>
    /// 刷新RedPoint情况
    /// </summary>
    public void RefreshRedPoints()
    {
        // Only active descendants implementing the interface are found, since
        // GetComponentsInChildren skips inactive objects by default.
        foreach (IDFCRedPoint comp in this.transform.GetComponentsInChildren<IDFCRedPoint>())
        {
            comp.ShowRedPoint(true);
        }
    }

    public void RefreshEnergy()
    {
        // Same search as RefreshRedPoints, calling ShowEnergy on each match.
        foreach (IDFCEnergy comp in this.transform.GetComponentsInChildren<IDFCEnergy>())
        {
            comp.ShowEnergy();
        }
    }

    public void RefreshHotspot()
    {
        // Same search again, calling ShowHotspot on each match.
        foreach (IDFCHotsPot comp in this.transform.GetComponentsInChildren<IDFCHotsPot>())
        {
            comp.ShowHotspot();
        }
    }

    public void SetScreenMatchMode(CanvasScaler.ScreenMatchMode screenMatchMode, float match = 0)
    {

    }

    public void ChangePos(Transform rect,Vector3 scale,Vector3 pos)
    {

    }

    #endregion
}
