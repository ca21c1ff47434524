/*
 * Dresses and animates the 3D assistant model: a jersey texture on chosen cloth materials, body
 * actions through the babydress Animator, and expressions through blend shapes 0 to 11 of the face
 * renderer. Face presets come from the BabyFace table read in Awake, and preset id 10 is the one
 * each action returns the face to. Update runs an idle blink on shapes 0 and 1 while openCloseEyes
 * is true. The action coroutines turn the blink off while they set the face and turn it back on
 * when they finish.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class girlClothChose : MonoBehaviour
{
	public Animator babydress;
	
	#region MyInspector
	
	[SerializeField]
	protected SkinnedMeshRenderer clothRenderer_;
	
	[SerializeField]
	protected SkinnedMeshRenderer faceRenderer_;
	
	protected BabyFace[] babyFaces_;

	public bool openCloseEyes = true;

    /// <summary>
    /// These are parallel arrays: actionsTime[i] is how long actions[i] plays, so both must keep
    /// the same length and order.
    /// </summary>
    private string[] actions = new string[] { "DaZhaoHu", "FeiWen", "JiaYou", "LiaoTouFa", "XuanZhuan" };
    private float[] actionsTime = new float[] { 2.17f, 2.13f, 1.3f, 2.13f, 1.31f };
    #endregion

    #region UnityMessage

    protected void Awake()
    {
        babyFaces_ = CCEntityFactory.createBySource<BabyFace>();
    }
    
    [SerializeField]
    protected Transform flagTrans_;

    /// <summary>
    /// Blink state: close means the lids are opening again, and isOk means a blink has finished and
    /// the pause counted in secs is running. All three persist while openCloseEyes is off, so the
    /// blink resumes where it stopped.
    /// </summary>
    bool close;
    bool isOk;
    float secs;
    void Update()
    {
        if (openCloseEyes)
        {
            if (!isOk)
            {
                if (!close)
                {
                    // The lids close by easing shape 0, and shape 1 with it, toward 120, past the
                    // 100 mark that ends this phase. At 60 fps the factor is 1/3, so the weight
                    // goes 0, 40, 66.7, 84.4, 96.3, 104.2, and the next frame sets close.
                    if (faceRenderer_.GetBlendShapeWeight(0) <= 100)
                    {
                        float v = Mathf.Lerp(faceRenderer_.GetBlendShapeWeight(0),120, Time.unscaledDeltaTime * 20);
                        faceRenderer_.SetBlendShapeWeight(0, v);
                        faceRenderer_.SetBlendShapeWeight(1, v);
                    }
                    else
                    {
                        close = true;
                    }
                }
                else if( faceRenderer_.GetBlendShapeWeight(0) >= 1)
                {
                    // Opening eases back toward 0 at the slower rate of 8 against 20, until the
                    // weight drops under 1.
                    float v = Mathf.Lerp(faceRenderer_.GetBlendShapeWeight(0), 0, Time.unscaledDeltaTime * 8);
                    faceRenderer_.SetBlendShapeWeight(0, v);
                    faceRenderer_.SetBlendShapeWeight(1, v);
                }
                else
                {
                    close = false;
                    isOk = true;
                }
            }
            // Pauses about 2 unscaled seconds between blinks, then restarts the cycle; unscaled
            // time keeps the blink going while timeScale is 0.
            if (isOk)
            {
                if (secs < 2)
                {
                    secs += Time.unscaledDeltaTime;
                }
                else
                {
                    isOk = false;
                    secs = 0;
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Loads the flag for the club's league level from Prefabs/Flag, using the LeagueMatchesName
    /// row's flag, and adds it as a new child of flagTrans_; each call adds another instance.
    /// </summary>
    public void changeFlag()
    {
        string path = "";
        LeagueMatchesName leagueName = CCEntityFactory.create<LeagueMatchesName>(GM.current.playerClub.leagueMatchLevel);
      
        if (leagueName != null)
        {
            path= "Prefabs/Flag/" + leagueName.flag;
        }
        GameObject instance = UnityEngine.Object.Instantiate(ZalsaRexManager.loadAsset<GameObject>(path));
        instance.transform.SetParent(flagTrans_.transform, false);
    }
   
	/// <summary>
	/// A null jersey falls back to row 1. Its material field is a comma-separated list of
	/// clothRenderer_ material indices that take the texture: "0,2" sets _MainTex on materials 0
	/// and 2. A null field leaves the cloth unchanged.
	/// </summary>
	public void cloth( AssistantJersey assistantJersey)
	{
		AssistantJersey asistantJ = assistantJersey;
		if(asistantJ == null)
		{
			asistantJ =CCEntityFactory.create<AssistantJersey>(1);
		}
		Texture tex=ZalsaRexManager.loadAsset<Texture>(string.Format("_GameResources/Baby/dress/{0}",asistantJ.resId));
		if(asistantJ.material == null)
		{
			return;
		}
		string[] strArray=asistantJ.material.Split(',');

        int value;
		foreach (var item in strArray) 
		{
			value=int.Parse(item);
			clothRenderer_.materials[value].SetTexture("_MainTex",tex);
		}
	}
    /// <summary>
    /// Dresses the model first, then plays the reaction chosen by gameResult; the default of 0
    /// gives a random idle action.
    /// </summary>
    public void changeCloth(AssistantJersey assistantJersey, int gameResult=0)
    {
        cloth(assistantJersey);
        refreshAnimator(gameResult);
    }

	/// <summary>
	/// -2, -3, -1 and 999 play flag states, and -3 and -1 also hang the league flag. 0 plays a
	/// random idle action. Any other code picks a random GameOverRemindList row with that
	/// gameResult, which supplies its own action, timing, wait and face.
	/// </summary>
	private void refreshAnimator(int gameResult)
    {
    
        if (gameResult == -2)
        {
            BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
            StartCoroutine( FlagAnimator( "TiaoQiLai",face));
        }
        else if (gameResult == -3)
        {
            changeFlag();
            BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
            StartCoroutine( FlagAnimator( "HuiQi",face));
        }
        else if (gameResult == 0)
        {
            // Random.Range on ints excludes the upper bound, so the index runs from 0 to 4; for
            // example, 2 plays JiaYou for 1.3 s.
            int actionIndex = UnityEngine.Random.Range(0, actions.Length);
            BabyFace face = babyFaces_.FirstOrDefault(a=>a.id==10);
            StartCoroutine(exeAnimator(actions[actionIndex], actionsTime[actionIndex],0,face));
        }
        else if(gameResult== -1)
        {
            changeFlag();
            BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
            StartCoroutine(FlagAnimator("NaQi",face));
        }
        else if (gameResult == 999)
        {
            BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
            StartCoroutine(FlagAnimator("Wait",face));
        }
        else
        {
            var currentEntitys = CCEntityFactory.createBySource<GameOverRemindList>()
                                  .Where(a => a.gameResult == gameResult).ToArray();
			int rand = UnityEngine.Random.Range(0, currentEntitys.Length);
			var currentValue = currentEntitys [rand];

			BabyFace face = babyFaces_.FirstOrDefault(a=>a.id == currentValue.faceId);
			StartCoroutine(exeAnimator(currentValue.actionId, currentValue.actionTime, currentValue.waitTime,face));
        }
    }
    /// <summary>
    /// Sets the state's bool and never clears it, so the Animator stays in that state. The preset
    /// weights and the reset to face 10 happen in the same frame with no wait between them, so face
    /// 10's weights are what remains.
    /// </summary>
    protected IEnumerator FlagAnimator(string actionId, BabyFace babyFace) 
	{
        openCloseEyes = false;
        babydress.SetBool(actionId, true);
        int[] faceValue = new int[] { babyFace.face1, babyFace.face2, babyFace.face3, babyFace.face4, babyFace.face5, babyFace.face6, babyFace.face7, babyFace.face8, babyFace.face9, babyFace.face10, babyFace.face11, babyFace.face12 };

        for (int i = 0; i < faceValue.Length; i++)
        {
            // A zero in a preset keeps that shape's current weight; face1 drives shape 0 and
            // face12 drives shape 11.
            if (faceValue[i] != 0)
            {
                faceRenderer_.SetBlendShapeWeight(i, faceValue[i]);
            }
        }
        BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
        if (face != null)
        {
            int[] resetFaceValue = new int[] { face.face1, face.face2, face.face3, face.face4, face.face5, face.face6, face.face7, face.face8, face.face9, face.face10, face.face11, face.face12 };


            for (int i = 0; i < resetFaceValue.Length; i++)
            {
                faceRenderer_.SetBlendShapeWeight(i, resetFaceValue[i]);
            }
        }
        openCloseEyes = true;
        yield return new WaitForEndOfFrame();
	}
    /// <summary>
    /// The timed form: an optional delay, the bool turned on, the preset face, a wait of
    /// actionTime, the bool turned off, then every shape set back to face 10 (zeros included) and
    /// blinking turned back on.
    /// </summary>
    protected IEnumerator exeAnimator(string actionId,float actionTime,float waitTime,BabyFace babyFace)
    {
        openCloseEyes = false;
        if (waitTime > 0)
        {
            yield return new WaitForSeconds(waitTime);
        }
        babydress.SetBool(actionId, true);
        int[] faceValue = new int[] { babyFace.face1, babyFace.face2, babyFace.face3, babyFace.face4, babyFace.face5, babyFace.face6, babyFace.face7, babyFace.face8, babyFace.face9, babyFace.face10, babyFace.face11, babyFace.face12 };
        
        for (int i = 0; i < faceValue.Length; i++)
        {
            if (faceValue[i]!=0)
            {
                   faceRenderer_.SetBlendShapeWeight( i, faceValue[i]);
            }
        }
        yield return new WaitForSeconds(actionTime*1);
        babydress.SetBool(actionId, false);
        BabyFace face = babyFaces_.FirstOrDefault(a => a.id == 10);
        if (face != null)
        {
            int[] resetFaceValue = new int[] { face.face1, face.face2, face.face3, face.face4, face.face5, face.face6, face.face7, face.face8, face.face9, face.face10, face.face11, face.face12 };


            for (int i = 0; i < resetFaceValue.Length; i++)
            {
                faceRenderer_.SetBlendShapeWeight(i, resetFaceValue[i]);
            }
        }
        openCloseEyes = true;
        yield return new WaitForEndOfFrame();
    }
    private void onlyAnimator(string actionId, float actionTime, float waitTime, int faceId)
    {
        BabyFace face = babyFaces_.FirstOrDefault(a => a.id == faceId);
        StartCoroutine(exeAnimator(actionId, actionTime, waitTime, face));
    }

    private void stopAnimator()
    {
        babydress.Play("Wait");
    }

    /// <summary>
    /// Resets to the Wait state and the saved position first. A memo of type 0 plays its state
    /// directly, with no face change and no timed end; any other type runs the timed action with
    /// its face.
    /// </summary>
    public void pageAnimator(int secretaryClothId, AssistantMemo assistantMemo)
    {
        stopAnimator();
        setPosition();
        if (assistantMemo.type != 0)
        {
            onlyAnimator(assistantMemo.action, assistantMemo.actionTime, assistantMemo.waitTime, assistantMemo.faceId);
        }
        else
        {
            babydress.Play(assistantMemo.action);
        }
    }

    /// <summary>
    /// Left moves the model to +1.1 on x and Right to -1.1; any other position leaves it where it
    /// is.
    /// </summary>
    public void setPosition()
    {
        if (GM.current.playerClub.girlPosion == AssistantMemoPosition.Main)
        {
            transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (GM.current.playerClub.girlPosion == AssistantMemoPosition.Left)
        {
            transform.localPosition = new Vector3(1.1f, 0, 0);
        }
        else if (GM.current.playerClub.girlPosion == AssistantMemoPosition.Right)
        {
            transform.localPosition = new Vector3(-1.1f, 0, 0);
        }
    }

    public void playGirlFaceAnimation(float actionTime,int faceId)
    {
        StartCoroutine(IEPlayGirlFaceAnimation(actionTime, faceId));
    }

    /// <summary>
    /// Drives the face renderer's own Animator: FaceWin holds faceId for actionTime seconds, then
    /// returns to 0.
    /// </summary>
    private IEnumerator IEPlayGirlFaceAnimation(float actionTime, int faceId)
    {
        faceRenderer_.GetComponent<Animator>().SetInteger("FaceWin", faceId);
        yield return new WaitForSeconds(actionTime * 1);
        faceRenderer_.GetComponent<Animator>().SetInteger("FaceWin", 0);
    }
}
