/*
 * Derives stamina-scaled attributes from baller_.dataTemp while taking the stamina ratio from the
 * same baller's hpValue and hpMaxValue. Each property multiplies one attribute by a·v² + b·v + c
 * for that ratio, clamps at zero and caches the result in its underscore field; init does all of
 * them in one pass. Reads always recompute, so a cached field is only as fresh as the last init or
 * getter call. Only HPPercent is kept as display text.
 */
using System;
using UnityEngine;

/// <summary>
/// Same stamina scaling as PRIVORACardDataRevise, but it reads baller_.dataTemp. Here kickOff uses the
/// speed curve (0.2, 0.3, 0.5), so half stamina keeps 70%, where the other class keeps 30%.
/// </summary>
[Serializable]
public sealed class PRIVORACardDataTempRevise
{
    /// <summary>
    /// Source of both dataTemp and the stamina values; set only by the constructor and dereferenced
    /// by every calculation.
    /// </summary>
    PRIVORABaller baller_;
    /// <summary>
    /// Rewritten by each getReviseRate call, so it shows the stamina of the latest attribute read.
    /// </summary>
    public string HPPercent;
    /// <summary>
    /// Cache of the last computed value; public, but not updated when stamina changes unless init
    /// or the matching getter runs.
    /// </summary>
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


    public PRIVORACardDataTempRevise(PRIVORABaller baller)
    {
        baller_ = baller;
    }
    /// <summary>
    /// Leaves shootDistanse_ unchanged; only the shootDistanse getter writes it.
    /// </summary>
    public void init()
    {
        //速度
        speed_ = baller_.dataTemp.speed * getReviseRate(0.2f, 0.3f, 0.5f);
        // The factor cannot go negative with these coefficients, so the clamp only catches a
        // negative source attribute.
        if (speed_ < 0) speed_ = 0;
        //头球
        header_ = baller_.dataTemp.header * getReviseRate(0.0f, 0.2f, 0.8f);
        if (header_ < 0) header_ = 0;
        //射速
        shootStrength_ = baller_.dataTemp.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
        if (shootStrength_ < 0) shootStrength_ = 0;
        //射门
        shoot_ = baller_.dataTemp.shoot * getReviseRate(0.0f, 0.2f, 0.8f);
        if (shoot_ < 0) shoot_ = 0;
        //传球
        passBall_ = baller_.dataTemp.passBall * getReviseRate(0.0f, 0.2f, 0.8f);
        if (passBall_ < 0) passBall_ = 0;
        //带球
        dribbling_ = baller_.dataTemp.dribbling * getReviseRate(0.4f, 0.4f, 0.05f);
        if (dribbling_ < 0) dribbling_ = 0;
        //盯防
        spot_ = baller_.dataTemp.spot * getReviseRate(0.02f, 0.97f, 0.01f);
        if (spot_ < 0) spot_ = 0;
        //争顶
        compete_ = baller_.dataTemp.compete * getReviseRate(0.0f, 0.2f, 0.8f);
        if (compete_ < 0) compete_ = 0;
        //铲球
        tackle_ = baller_.dataTemp.tackle * getReviseRate(0.4f, 0.4f, 0.05f);
        if (tackle_ < 0) tackle_ = 0;
        //扑救
        catchSaves_ = baller_.dataTemp.catchSaves * getReviseRate(0.9f, 0.05f, 0.05f);
        if (catchSaves_ < 0) catchSaves_ = 0;
        //开球
        kickOff_ = baller_.dataTemp.kickOff * getReviseRate(0.2f, 0.3f, 0.5f);
        if (kickOff_ < 0) kickOff_ = 0;
    }

    public float getReviseRate(float a, float b, float c)
    {
        // Abs on both values ignores their signs; a ratio above 1 lifts every factor above its
        // full-stamina value.
        float v = Mathf.Abs(baller_.hpValue) / Mathf.Abs(baller_.hpMaxValue);
        float vv = (float)v;
        // Rounds up to two decimals: 0.5 becomes 5000, then 50 percent; 0.123451 becomes 12.35.
        vv *= 10000;
        vv = Mathf.CeilToInt(vv) / 100f;
        HPPercent = "体力百分比： " + vv + " %";

        // The formula uses the unrounded ratio; the header curve at v = 0.5 gives 0 + 0.1 + 0.8 =
        // 0.9.
        return a * (v * v) + b * v + c;
    }

    public float speed
    {
        get
        {
            //速度
            speed_ = baller_.dataTemp.speed * getReviseRate(0.2f, 0.3f, 0.5f);
            if (speed_ < 0) speed_ = 0;

            return speed_;
        }
    }


    public float header
    {
        get
        {
            //头球
            header_ = baller_.dataTemp.header * getReviseRate(0.0f, 0.2f, 0.8f);
            if (header_ < 0) header_ = 0;
            return header_;
        }
    }


    /// <summary>
    /// Reads shootStrength with the same curve as the shootStrength property, so the two return
    /// equal values.
    /// </summary>
    public float shootDistanse
    {
        get
        {
            //射速
            shootDistanse_ = baller_.dataTemp.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shootDistanse_ < 0) shootDistanse_ = 0;
            return shootDistanse_;
        }
    }


    public float shootStrength
    {
        get
        {
            //射速
            shootStrength_ = baller_.dataTemp.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shootStrength_ < 0) shootStrength_ = 0;
            return shootStrength_;
        }
    }



    public float shoot
    {
        get
        {
            //射门
            shoot_ = baller_.dataTemp.shoot * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shoot_ < 0) shoot_ = 0;
            return shoot_;
        }
    }


    public float passBall
    {
        get
        {
            //传球
            passBall_ = baller_.dataTemp.passBall * getReviseRate(0.0f, 0.2f, 0.8f);
            if (passBall_ < 0) passBall_ = 0;
            return passBall_;
        }
    }


    public float dribbling
    {
        get
        {
            //带球
            dribbling_ = baller_.dataTemp.dribbling * getReviseRate(0.4f, 0.4f, 0.05f);
            if (dribbling_ < 0) dribbling_ = 0;
            return dribbling_;
        }
    }


    public float spot
    {
        get
        {
            //盯防
            spot_ = baller_.dataTemp.spot * getReviseRate(0.02f, 0.97f, 0.01f);
            if (spot_ < 0) spot_ = 0;
            return spot_;
        }
    }


    public float compete
    {
        get
        {
            //争顶
            compete_ = baller_.dataTemp.compete * getReviseRate(0.0f, 0.2f, 0.8f);
            if (compete_ < 0) compete_ = 0;
            return compete_;
        }
    }


    public float tackle
    {
        get
        {
            //铲球
            tackle_ = baller_.dataTemp.tackle * getReviseRate(0.4f, 0.4f, 0.05f);
            if (tackle_ < 0) tackle_ = 0;
            return tackle_;
        }
    }


    public float catchSaves
    {
        get
        {
            //扑救
            catchSaves_ = baller_.dataTemp.catchSaves * getReviseRate(0.9f, 0.05f, 0.05f);
            if (catchSaves_ < 0) catchSaves_ = 0;
            return catchSaves_;
        }
    }


    public float kickOff
    {
        get
        {
            //开球
            kickOff_ = baller_.dataTemp.kickOff * getReviseRate(0.2f, 0.3f, 0.5f);
            if (kickOff_ < 0) kickOff_ = 0;
            return kickOff_;
        }
    }

}
