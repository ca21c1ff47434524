using System;
using UnityEngine;

/// <summary>
/// Team data whose points and total ability are held encrypted.
/// </summary>
[Serializable]
public class TeamData : CCAsyncNetEntity
{

    [CCAsyncResponse]
    public string name;
    [CCAsyncResponse]
    public int borderId;
    public CardJersey jersey
    {
        get
        {
            // Rebuilt when jerseyId differs from the cached jersey.
            if (this.jersey_ == null || this.jersey_.id != this.jerseyId)
            {
                this.jersey_ = CCEntityFactory.create<CardJersey>(this.jerseyId);
            }
            return this.jersey_;
        }
    }
    private CardJersey jersey_;
    /// <summary>
    /// Plain copy of points, updated on every get and set so it can be inspected.
    /// </summary>
    [InsColor(1f, 0f, 0f)]
    public int point;
    [CCEncrypt]
    public int points
    {
        get
        {
            // Reading also overwrites point with the decrypted value.
            this.point = base.decryptInt(this.points_);
            return this.point;
        }
        set
        {
            this.points_ = base.encryptInt(value);
            this.point = value;
        }
    }
    private long points_;
    [CCEncrypt]
    public int totalAbility
    {
        get
        {
            // Unlike points, this has no plain copy.
            return base.decryptInt(this.totalAbility_);
        }
        set
        {
            this.totalAbility_ = base.encryptInt(value);
        }
    }
    private long totalAbility_;
    /// <summary>
    /// Grows by 1 for each addUpShootFactor call and returns to 0 on clearShootFactor.
    /// </summary>
    public float shootFactor;
    [CCAsyncResponse]
    public Lineup lineup;
    [CCAsyncResponse]
    public Lineup lineupGuest;
    [CCAsyncResponse]
    public int badgeId = -99;
    /// <summary>
    /// Not marked as a response field, so it is set locally.
    /// </summary>
    public int jerseyId = -99;
    [CCAsyncResponse]
    public int secretaryClothId = -99;
    [CCAsyncResponse]
    public int secretaryFashionClothId = -99;
    [CCAsyncResponse]
    public int clothesState = -99;
    [CCAsyncResponse]
    public int guildSecretaryClothId = -99;

    /// <summary>
    /// 新战术 (timed tactics): the tactic in play (1-based), each tactic's time in ms, the time of the
    /// one running, the id of the buff it gives and that buff while it is on.
    /// </summary>
    public int newTacticsNum = 1;
    public int[] newTacticsSkillTime = new int[3];
    public int newTacticsCurrentSkillTimer;
    public int newTacticsBuffId;
    public BUFFWrapper currentNewTacticsBuff;
    /// <summary>
    /// 球卡: the ball the team plays with, if it has one.
    /// </summary>
    public Ball BallCards;
    /// <summary>
    /// 主教练战术: the tactics of the tactician match being played.
    /// </summary>
    public static TacticianSkillSet currentTacticianData;

    public void addUpShootFactor()
    {
        this.shootFactor += 1f;
    }

    public void clearShootFactor()
    {
        this.shootFactor = 0f;
    }
}
