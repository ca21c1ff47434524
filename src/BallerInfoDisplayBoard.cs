/*
 * Shows a card's 3D model, position label, name and star rating. setCurrent3DObj picks one of
 * three model instances under baller3D_, creating it on first need: an outfield model, a
 * goalkeeper model, or a special model named by card.godModel. It hides the model shown before and
 * stores the pick in current3DObj_. loadData then shows that model, moves its parent, restyles
 * non-special models through GM.current.changeModel and fills the texts. A change of card makes
 * the model blink once, with renderers off for 0.1 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BallerInfoDisplayBoard : BalerInfoBoardBase
{

	[SerializeField]
	protected Text position1Info_; // 位置

	[SerializeField]
	protected Text	nameText_;

	[SerializeField]
	protected Transform baller3D_ ;


	[SerializeField]
	protected StarProgress starProgress_;


	[SerializeField]
	protected Button clickEffectButton_;


	/// <summary>
	/// Cached instances, each created on first use and then reused; only the special model is ever
	/// destroyed and rebuilt.
	/// </summary>
	GameObject real3DBallerObj_;


	GameObject real3DGoalKeeperObj_;


	/// <summary>
	/// The instance now on show; it is null until the first loadData, and blink and blinkNext read
	/// it.
	/// </summary>
	GameObject current3DObj_;

	GameObject real3DGodModelObj_;

	string real3DGodModelName_;

	private Card card_;

    void Start()
    {
		clickEffectButton_.onClick.AddListener(click);
	}


	void click()
	{
		CMM.current.playSoundEffect("Audio/footStepEffect");
	}


	void setCurrent3DObj(Card card)
	{
		// A godModel of "0" selects a standard model by position; any other value is used in the
		// special model's prefab path.
		if(card.godModel.Equals("0"))
		{

			if(card.footballerPosition1 != CardPostion.GK)
			{

			  	if(real3DBallerObj_ == null)
			  	{
						GameObject a =  ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/BallerInfo3D");
						real3DBallerObj_ = GameObject.Instantiate(a);
						// SetParent with worldPositionStays false keeps the prefab's local
						// position, rotation and scale under baller3D_.
						real3DBallerObj_.transform.SetParent(baller3D_.transform,false);
			  	}

			  	// The old model is hidden only on a switch, so consecutive cards of the same kind
			  	// reuse one active object.
			  	if(current3DObj_ != real3DBallerObj_)
			  	{

						if(current3DObj_ != null)
						{
							current3DObj_.SetActive(false);
						}
						current3DObj_ = real3DBallerObj_;
			  	}
			}
			else
			{
				if(real3DGoalKeeperObj_ == null)
			  	{
						GameObject a =  ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/GoalKeeperInfo3D");
						real3DGoalKeeperObj_ = GameObject.Instantiate(a);
						real3DGoalKeeperObj_.transform.SetParent(baller3D_.transform,false);
			  	}

			  	if(current3DObj_ != real3DGoalKeeperObj_)
			  	{

						if(current3DObj_ != null)
						{
							current3DObj_.SetActive(false);
						}
						current3DObj_ = real3DGoalKeeperObj_;
			  	}
			}

		}
		else
		{
				// Only one special model is cached, so a later card with a different godModel
				// replaces the one loaded before.
				if(real3DGodModelObj_ != null && real3DGodModelName_ != card.godModel)
				{
						GameObject.Destroy(real3DGodModelObj_);
						real3DGodModelObj_ = null;
				}
				if(real3DGodModelObj_ == null)
			  	{
						// The path is built from godModel, so a value of "X" loads
						// "Prefabs/Ballers/XInfo3D".
						GameObject a =  ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/"+card.godModel+"Info3D");
						real3DGodModelObj_ = GameObject.Instantiate(a);
						real3DGodModelName_ = card.godModel;
						real3DGodModelObj_.transform.SetParent(baller3D_.transform,false);
			  	}

			  	if(current3DObj_ != real3DGodModelObj_)
			  	{

						if(current3DObj_ != null)
						{
							current3DObj_.SetActive(false);
						}
						current3DObj_ = real3DGodModelObj_;
			  	}
		}
	}

	override	public void loadData(Card card)
	{

		setCurrent3DObj(card);
		// This must follow setCurrent3DObj, which sets current3DObj_; the parent is scaled to 1.8
		// and moved to x = -136, keeping its y and z.
		CMM.current. ui.ChangePos(baller3D_.parent,new Vector3(1.8f,1.8f,1.8f), new Vector3(-136f,baller3D_.parent.localPosition.y,baller3D_.parent.localPosition.z));
		current3DObj_.SetActive(true);

	  	if(current3DObj_ != real3DGodModelObj_)
	  	{
				// The goalkeeper flag comes from which instance is current, and the captain flag
				// from the club lineup's captainCardId.
				GM.current.changeModel(current3DObj_,card.resId,GM.current.playerClub,1,current3DObj_ == real3DGoalKeeperObj_,GM.current.playerClub.lineup.captainCardId == card.id);
	  	}


		position1Info_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
		position1Info_.color = card.footballerPosition1.mini().color();
		nameText_.text = card.name;

		starProgress_.value = card.star;

		// This compares references, so reloading the same Card instance does not blink again.
		if(card_ != card)
		{
			card_ = card;
			blink();
		}
	}

	void blink()
	{
				Renderer[] rs = current3DObj_.transform.GetComponentsInChildren<Renderer>();
				foreach(Renderer r in rs)
				{
					r.enabled = false;
				}
				// Invoke finds the method by its name string, so renaming blinkNext silently stops
				// the renderers from coming back on.
				Invoke("blinkNext",0.1f);

	}

	void blinkNext()
	{
				Renderer[] rs = current3DObj_.transform.GetComponentsInChildren<Renderer>();
				foreach(Renderer r in rs)
				{
					r.enabled = true;
				}
	}
}
