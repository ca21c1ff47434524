/*
 * Builds serializable card value types in three layers, plus two live adjusters. MatchDataValue
 * holds match modifier floats, CardValue adds the twelve base attributes and abilityValue, and
 * CardData adds identity, skill ids and levels, and a factory that fills it from a table entity
 * and resolves up to five skills. CardDataRevise and CardDataTempRevise wrap a Baller and scale
 * its data or dataTemp attributes by a quadratic in the ratio of current to maximum HP, clamping
 * results at zero. Warning 1591, for missing XML documentation on public members, is disabled for
 * the file.
 */
#pragma warning disable 1591
	using UnityEngine;
	
	[System.Serializable]
	public class MatchDataValue : CCObj
	{
		public float freeKick;
		public float penaltyKick;
		public float energyPer;
		public float goalKickPer;
		public float passPer;
		public float brokenPer;
		public float saveBallPer;
        public float allPer;
        public float energyAdd;
        public float shootScore;
        public float passOrHold;
        public float hatred;
        public float iceLine;
        public float autoDeductionScore;
        public float scoreExtraDemand;
        public float singleShootScoreLimit;
        public float skillPointInTimeToAddValue;
        public float shootScorePer;
        public float shootScoreFix;
        public float shootCriticalStrickPer;
        public float shootingingDistanseAddition;
        public float passingDistanseAddition;
        public float skillStealsPer;
        public float skillPassPer;
        public float skillSpeedAdditionPer;
        public float foulPer;
        public float energyAddPer;
        public float headballPer;
        public float shootPer;
        public float freeKickPer;
        public float slidePer;
        public float passballPer;
        public float skillAdditionalAccuracyPer;
        public float freeKickDistanseAddition;
        public float penaltyPer;
        public float savePenaltyPer;
        public float saveFreeKickPer;
        public float saveNormalBallPer;
        public float interceptPer;
        public float striveHeadballPer;
        public float saveHeadballPer;
        public float recoverPer;
        public float skillPoint;
        public float AntiinterceptionPer;
        public float stealInterceptPer;
        public float AntiShootInterceptPer;
        public float shootInterceptPer;
        public float isXiaoFeiXia;
        public float AntiShootObstructPer;
        public float shootObstructPer;
        public float normalEnergyAddPer;
        public float energyDecrease;
        public float addFlashDistance;
        public float doubleShootPer;
        public float decreaseSpeed60Per;
        public float forbitNormalEnergyAddPer;
        public float isTikiTaka;
        public float isLongPassGoalAreaSkill;
        public float isMessiLighting;
        public float isManHuangPower;
        public float pushPer;
        public float tackleTimes;
        public float spotScope;
        public float kickOffPercentageLimit;
        public float forcefoulPer;
        public float passDistancePer;
        public float addPointSpeedPer;
        public float tackleScope;
        public float flySecond;
        public float ourHPCutPer;
        public float OtherHPCutPer;
        public float isShiZiHou;
        public float isLuoYeFeiZhan;
        public float shootToHeadPercentage;
        public float isShiZiHouNew;
        public float doubleRandomRate;
        public float kickOffRate;
        public float catchSavesRate;
        public float isMessiBaShaZhiWang;
        public float isMoShuShi;
        public float isYueZhanYueYong;
        public float kickOffAdd;
        public float catchSavesAdd;

        /// <summary>
        /// These twelve fields take the twelve base attribute names of CardValue and add a
        /// Percentage suffix.
        /// </summary>
        public float headerPercentage;
        public float shootStrengthPercentage;
        public float shootPercentage;
        public float passBallPercentage;
        public float dribblingPercentage;
        public float spotPercentage;
        public float competePercentage;
        public float tacklePercentage;
        public float catchSavesPercentage;
        public float kickOffPercentage;
        public float speedPercentage;
        public float energyPercentage;
    }
	
	[System.Serializable]
	public class CardValue : MatchDataValue
	{
		[InsColor(1f,1f,0f)]
		public float energy;
		public float speed;
		public float header;
		public float shootStrength;
		public float shoot;
		public float passBall;
		public float dribbling;
		public float spot;
		public float compete;
		public float tackle;
		public float catchSaves;
		public float kickOff;
		[InsColor(0f,1f,0f)]
		public float abilityValue;

	}
	
	[System.Serializable]
	public sealed class CardData : CardValue
	{
		public int level;

		public CardSkill[] skills;
		/// <summary>
		/// Backing value, returned only while skills is null or empty or has no first skill.
		/// </summary>
		int activeSkillPoints_;

		public int activeSkillPoints
		{
			// Reads the first skill slot, or the stored value when that slot is empty.
			get
			{
				if (skills == null || skills.Length == 0 || skills[0] == null)
				{
					return activeSkillPoints_;
				}
				return skills[0].consumePoint;
			}
			
			// The setter always writes the backing field, so a value set here is not seen by the
			// getter while skills[0] exists.
			set
			{
				this.activeSkillPoints_ = value;
			}
		}
		
		[InsColor(1f,1f,0f)]
		public int id;
		public string name;
		public int resId;
		public CardPostion footballerPosition1;
		public CardPostion footballerPosition2;
		public CardPostion footballerPosition3;
		public int star;
		public int skillId1;
		public int skillId2;
		public int skillId3;
		public int skillId4;
		public int skillId5;
		public int skillLevel1;
		public int skillLevel2;
		public int skillLevel3;
		public int skillLevel4;
		public int skillLevel5;
		public int steps;
		public int height;
		public int FIFAAbility;
		public int cardNumber;
		public int skillHomeOdds;
		public int skillGuestOdds;
		public int coreGameSkillHomeOdds;
		public int CardState;
		public string godModel;
		public string sound;
		
		/// <summary>
		/// Copies each public field of CardData, inherited ones included, whose name the source
		/// entity reports through existMember, then rebuilds skills from the five
		/// skillId/skillLevel pairs. Properties such as activeSkillPoints are skipped because only
		/// members of field kind pass the check.
		/// </summary>
		public static CardData create(CCEnity card)
		{
			CardData cardData = new CardData();
			foreach(System.Reflection.MemberInfo memberInfo in cardData.GetType().GetMembers())
			{
				if(memberInfo.MemberType == System.Reflection.MemberTypes.Field && card.existMember(memberInfo.Name))
				{					
					cardData.setValue(memberInfo.Name,card.getValue<object>(memberInfo.Name));
				}
			}
			// The array always has five slots and is built after the copy loop, so any skills
			// value copied from the entity is replaced; a slot stays null when its skill id is
			// negative.
			cardData.skills = new CardSkill[5];
			for(int i=1;i<=5;++i)
			{
				int id = cardData.getValue<int>("skillId" + i);
				// A card that lacks a skillIdN member keeps the default 0, which passes this
				// check, so skill id 0 is requested for that slot.
				if(id >= 0)
				{
					CardSkill skill = CCEntityFactory.create<CardSkill>(id);
					// The level is set on the factory's entity before cloning so that the copy
					// carries it, and the copy's id is then set to the requested id; for i = 2,
					// skillId2 and skillLevel2 fill skills[1].
					skill.level = cardData.getValue<int>("skillLevel" + i);
					cardData.skills[i-1] = skill.cloneField<CardSkill>();
					cardData.skills[i-1].id = id;
				}
			}
			return cardData;
		}
	}



	[System.Serializable]
	public sealed class CardDataRevise
	{
		Baller baller_;
		public string HPPercent;
        public string HPPer;


        public float speed_;
		public float header_;
		public float shootDistanse_;
        
		public float shootStrength_;
		public float shoot_;
		public float passBall_;
		public float dribbling_;
		public float spot_;
		public float compete_;
		public float tackle_;
		public float catchSaves_;
		public float kickOff_;
		

		public CardDataRevise(Baller baller)
		{
			baller_ = baller;
		}
		public void init()
		{
			
			// Curves as (a, b, c): speed (0.2, 0.3, 0.5); header, shootStrength, shoot, passBall
			// and compete (0, 0.2, 0.8); dribbling and tackle (0.4, 0.4, 0.05); spot (0.02, 0.97,
			// 0.01); catchSaves and kickOff (0.9, 0.05, 0.05). At full HP, x = 1, every rate is 1
			// except dribbling and tackle at 0.85; at x = 0.5 the five curves give 0.7, 0.9, 0.35,
			// 0.5 and 0.3.
			speed_ = baller_.data.speed * (getReviseRate(0.2f,0.3f,0.5f));
			// x is never negative and no coefficient is negative, so the rate is at least 0 and
			// this clamp only acts when the base stat itself is negative.
			if(speed_ < 0.0f)speed_ = 0.0f;
			
			header_ = baller_.data.header * getReviseRate(0.0f,0.2f,0.8f);
			if(header_ < 0.0f)header_ = 0.0f;
			
			shootStrength_ = baller_.data.shootStrength * (getReviseRate(0.0f,0.2f,0.8f));
			if(shootStrength_ < 0.0f)shootStrength_ = 0.0f;
			
			shoot_ = baller_.data.shoot * (getReviseRate(0.0f,0.2f,0.8f));
			if(shoot_ < 0.0f)shoot_ = 0.0f;
			
			passBall_ = baller_.data.passBall *  (getReviseRate(0.0f,0.2f,0.8f));
			if(passBall_ < 0.0f)passBall_ = 0.0f;
			
			dribbling_ = baller_.data.dribbling * (getReviseRate(0.4f,0.4f,0.05f));
			if(dribbling_ < 0.0f)dribbling_ = 0.0f;
			
			spot_ = baller_.data.spot * (getReviseRate(0.02f,0.97f,0.01f));
			if(spot_ < 0.0f)spot_ = 0.0f;
			
			compete_ = baller_.data.compete * (getReviseRate(0.0f,0.2f,0.8f));
			if(compete_ < 0.0f)compete_ = 0.0f;
			
			tackle_ = baller_.data.tackle * (getReviseRate(0.4f,0.4f,0.05f));
			if(tackle_ < 0.0f)tackle_ = 0.0f;
			
			catchSaves_ = baller_.data.catchSaves * (getReviseRate(0.9f,0.05f,0.05f));
			if(catchSaves_ < 0.0f)catchSaves_ = 0.0f;
			
			kickOff_ = baller_.data.kickOff * (getReviseRate(0.9f,0.05f,0.05f));
			if(kickOff_ < 0.0f)kickOff_ = 0.0f;
			

		}
		
		
		/// <summary>
		/// Computes x = |hpValue| / |hpMaxValue| and returns a*x*x + b*x + c. x is not capped, so
		/// HP above the maximum gives rates above the full-HP value. As a side effect it writes
		/// HPPercent and HPPer: x = 0.123456 becomes 1234.56, is rounded up to 1235 and divided by
		/// 100 to 12.35, giving HPPer "12.35".
		/// </summary>
		public float getReviseRate(float a,float b,float c)
		{
			float x = Mathf.Abs(baller_.hpValue) / Mathf.Abs(baller_.hpMaxValue);
			float xx = x ;
			xx *= 10000;
			xx = Mathf.CeilToInt(xx) / 100f;
			HPPercent = "体力百分比： " + xx + " %";
            HPPer = (xx).ToString();
            return ( a * x * x+ b * x + c);
		}

		/// <summary>
		/// Each read calls getReviseRate again, so the value follows HP changes and overwrites what
		/// init stored.
		/// </summary>
		public  float speed
		{
			get
			{
				speed_ = baller_.data.speed * (getReviseRate(0.2f, 0.3f, 0.5f));
				if (speed_ < 0.0f) speed_ = 0.0f;
				return speed_;
			}
		}

		public float header
		{
			get
			{
				header_ = baller_.data.header * getReviseRate(0.0f, 0.2f, 0.8f);
				if (header_ < 0.0f) header_ = 0.0f;
				return header_;
			}
		}

		/// <summary>
		/// Reads shootStrength through the same curve as the shootStrength property, so the two
		/// return the same value for the same HP.
		/// </summary>
		public  float shootDistanse
		{
			get
			{
				shootDistanse_ = baller_.data.shootStrength * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shootDistanse_ < 0.0f) shootDistanse_ = 0.0f;
				return shootDistanse_;
			}
		}
			
		public float shootStrength
		{
			get
			{
				shootStrength_ = baller_.data.shootStrength * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shootStrength_ < 0.0f) shootStrength_ = 0.0f;
				return shootStrength_;
			}
		}

		public float shoot
		{
			get
			{
				shoot_ = baller_.data.shoot * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shoot_ < 0.0f) shoot_ = 0.0f;
				return shoot_;

			}
		}


		public float passBall
		{
			get
			{
				passBall_ = baller_.data.passBall * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (passBall_ < 0.0f) passBall_ = 0.0f;
				return passBall_;
			}
		}

		public float dribbling
		{
			get
			{
				dribbling_ = baller_.data.dribbling * (getReviseRate(0.4f, 0.4f, 0.05f));
				if (dribbling_ < 0.0f) dribbling_ = 0.0f;
				return dribbling_;
			}
		}

		public float spot
		{
			get
			{
				spot_ = baller_.data.spot * (getReviseRate(0.02f, 0.97f, 0.01f));
				if (spot_ < 0.0f) spot_ = 0.0f;
				return spot_;
			}
		}

		public float compete
		{
			get
			{
				compete_ = baller_.data.compete * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (compete_ < 0.0f) compete_ = 0.0f;
				return compete_;
			}
		}

		public float tackle
		{
			get
			{
				tackle_ = baller_.data.tackle * (getReviseRate(0.4f, 0.4f, 0.05f));
				if (tackle_ < 0.0f) tackle_ = 0.0f;
				return tackle_;
			}
		}

		public float catchSaves
		{
			get
			{
				catchSaves_ = baller_.data.catchSaves * (getReviseRate(0.9f, 0.05f, 0.05f));
				if (catchSaves_ < 0.0f) catchSaves_ = 0.0f;
				return catchSaves_;
			}
		}

		public float kickOff
		{
			get
			{
				kickOff_ = baller_.data.kickOff * (getReviseRate(0.9f, 0.05f, 0.05f));
				if (kickOff_ < 0.0f) kickOff_ = 0.0f;
				return kickOff_;
			}
		}




	}
	
	[System.Serializable]
	public sealed class CardDataTempRevise
	{
		Baller baller_;
		public string HPPercent;


		public float speed_;
		public float header_;
		public float shootDistanse_;

		public float shootStrength_;
		public float shoot_;
		public float passBall_;
		public float dribbling_;
		public float spot_;
		public float compete_;
		public float tackle_;
		public float catchSaves_;
		public float kickOff_;


		public CardDataTempRevise(Baller baller)
		{
			baller_ = baller;
		}
		
		public void init()
		{
			
			speed_ = baller_.dataTemp.speed * (getReviseRate(0.2f,0.3f,0.5f));
			if(speed_ < 0.0f)speed_ = 0.0f;
			
			header_ = baller_.dataTemp.header * getReviseRate(0.0f,0.2f,0.8f);
			if(header_ < 0.0f)header_ = 0.0f;
			
			shootStrength_ = baller_.dataTemp.shootStrength * (getReviseRate(0.0f,0.2f,0.8f));
			if(shootStrength_ < 0.0f)shootStrength_ = 0.0f;
			
			shoot_ = baller_.dataTemp.shoot * (getReviseRate(0.0f,0.2f,0.8f));
			if(shoot_ < 0.0f)shoot_ = 0.0f;
			
			passBall_ = baller_.dataTemp.passBall *  (getReviseRate(0.0f,0.2f,0.8f));
			if(passBall_ < 0.0f)passBall_ = 0.0f;
			
			dribbling_ = baller_.dataTemp.dribbling * (getReviseRate(0.4f,0.4f,0.05f));
			if(dribbling_ < 0.0f)dribbling_ = 0.0f;
			
			spot_ = baller_.dataTemp.spot * (getReviseRate(0.02f,0.97f,0.01f));
			if(spot_ < 0.0f)spot_ = 0.0f;
			
			compete_ = baller_.dataTemp.compete * (getReviseRate(0.0f,0.2f,0.8f));
			if(compete_ < 0.0f)compete_ = 0.0f;
			
			tackle_ = baller_.dataTemp.tackle * (getReviseRate(0.4f,0.4f,0.05f));
			if(tackle_ < 0.0f)tackle_ = 0.0f;
			
			catchSaves_ = baller_.dataTemp.catchSaves * (getReviseRate(0.9f,0.05f,0.05f));
			if(catchSaves_ < 0.0f)catchSaves_ = 0.0f;
			
			// kickOff uses the speed curve here, matching the kickOff property below.
			kickOff_ = baller_.dataTemp.kickOff * (getReviseRate(0.2f,0.3f,0.5f));
			if(kickOff_ < 0.0f)kickOff_ = 0.0f;


		}

		
		/// <summary>
		/// Same ratio and curve as CardDataRevise.getReviseRate, but it writes HPPercent only.
		/// </summary>
		public float getReviseRate(float a,float b,float c)
		{
			float x = Mathf.Abs(baller_.hpValue) / Mathf.Abs(baller_.hpMaxValue);
			float xx = x ;
			xx *= 10000;
			xx = Mathf.CeilToInt(xx) / 100f;
			HPPercent = "体力百分比： " + xx + " %";

		    return ( a * x * x+ b * x + c);
		}

		
		public float speed
		{
			get
			{
				speed_ = baller_.dataTemp.speed * (getReviseRate(0.2f, 0.3f, 0.5f));
				if (speed_ < 0.0f) speed_ = 0.0f;
				return speed_;
			}
		}
		
		public float header
		{
			get
			{
				header_ = baller_.dataTemp.header * getReviseRate(0.0f, 0.2f, 0.8f);
				if (header_ < 0.0f) header_ = 0.0f;
				return header_;
			}
		}
		
		/// <summary>
		/// Also reads dataTemp.shootStrength with the shootStrength curve.
		/// </summary>
		public  float shootDistanse
		{
			get
			{
				shootDistanse_ = baller_.dataTemp.shootStrength * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shootDistanse_ < 0.0f) shootDistanse_ = 0.0f;
				return shootDistanse_;
			}
		}
		
		public float shootStrength
		{
			get
			{
				shootStrength_ = baller_.dataTemp.shootStrength * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shootStrength_ < 0.0f) shootStrength_ = 0.0f;
				return shootStrength_;
			}
		}
		
		public float shoot
		{
			get
			{
				shoot_ = baller_.dataTemp.shoot * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (shoot_ < 0.0f) shoot_ = 0.0f;
				return shoot_;
				
			}
		}
		
		
		public float passBall
		{
			get
			{
				passBall_ = baller_.dataTemp.passBall * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (passBall_ < 0.0f) passBall_ = 0.0f;
				return passBall_;
			}
		}
		
		public float dribbling
		{
			get
			{
				dribbling_ = baller_.dataTemp.dribbling * (getReviseRate(0.4f, 0.4f, 0.05f));
				if (dribbling_ < 0.0f) dribbling_ = 0.0f;
				return dribbling_;
			}
		}
		
		public float spot
		{
			get
			{
				spot_ = baller_.dataTemp.spot * (getReviseRate(0.02f, 0.97f, 0.01f));
				if (spot_ < 0.0f) spot_ = 0.0f;
				return spot_;
			}
		}
		
		public float compete
		{
			get
			{
				compete_ = baller_.dataTemp.compete * (getReviseRate(0.0f, 0.2f, 0.8f));
				if (compete_ < 0.0f) compete_ = 0.0f;
				return compete_;
			}
		}
		
		public float tackle
		{
			get
			{
				tackle_ = baller_.dataTemp.tackle * (getReviseRate(0.4f, 0.4f, 0.05f));
				if (tackle_ < 0.0f) tackle_ = 0.0f;
				return tackle_;
			}
		}
		
		public float catchSaves
		{
			get
			{
				catchSaves_ = baller_.dataTemp.catchSaves * (getReviseRate(0.9f, 0.05f, 0.05f));
				if (catchSaves_ < 0.0f) catchSaves_ = 0.0f;
				return catchSaves_;
			}
		}
		
		public float kickOff
		{
			get
			{
				kickOff_ = baller_.dataTemp.kickOff * (getReviseRate(0.2f, 0.3f, 0.5f));
				if (kickOff_ < 0.0f) kickOff_ = 0.0f;
				return kickOff_;
			}
		}
		
	}
