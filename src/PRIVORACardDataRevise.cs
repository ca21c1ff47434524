/*
 * Scales a baller's attributes in baller_.data by its current stamina. getReviseRate turns the
 * ratio hpValue / hpMaxValue into the factor a·v² + b·v + c, and each property multiplies one
 * attribute by that factor with its own coefficients, clamping the result at zero. The getters
 * recompute on every read, so they follow stamina live, while init fills the underscore fields in
 * one pass. Every rate call also rewrites the HPPercent and HPPer strings as a side effect.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PRIVORACardDataRevise
{
    /// <summary>
    /// Owner of the stamina values and of data; set only by the constructor and dereferenced by
    /// every calculation.
    /// </summary>
    PRIVORABaller baller_;
    /// <summary>
    /// Label text with the rounded stamina percentage, rewritten on every getReviseRate call.
    /// </summary>
    public string HPPercent;
    public string HPPer;

    /// <summary>
    /// Last result of init or of the matching getter; read directly, it stays stale after stamina
    /// changes until one of them runs again.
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


    public PRIVORACardDataRevise(PRIVORABaller baller)
    {
        baller_ = baller;
    }
    /// <summary>
    /// Fills every underscore field except shootDistanse_, which only its own getter sets.
    /// </summary>
    public void init()
    {
        //速度
        speed_ = baller_.data.speed * getReviseRate(0.2f, 0.3f, 0.5f);
        // With these non-negative coefficients the factor is never negative, so the clamp only
        // matters if the attribute itself is negative.
        if (speed_ < 0) speed_ = 0;
        //头球
        header_ = baller_.data.header * getReviseRate(0.0f, 0.2f, 0.8f);
        if (header_ < 0) header_ = 0;
        //射速
        shootStrength_ = baller_.data.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
        if (shootStrength_ < 0) shootStrength_ = 0;
        //射门
        shoot_ = baller_.data.shoot * getReviseRate(0.0f, 0.2f, 0.8f);
        if (shoot_ < 0) shoot_ = 0;
        //传球
        passBall_ = baller_.data.passBall * getReviseRate(0.0f, 0.2f, 0.8f);
        if (passBall_ < 0) passBall_ = 0;
        //带球
        dribbling_ = baller_.data.dribbling * getReviseRate(0.4f, 0.4f, 0.05f);
        if (dribbling_ < 0) dribbling_ = 0;
        //盯防
        spot_ = baller_.data.spot * getReviseRate(0.02f, 0.97f, 0.01f);
        if (spot_ < 0) spot_ = 0;
        //争顶
        compete_ = baller_.data.compete * getReviseRate(0.0f, 0.2f, 0.8f);
        if (compete_ < 0) compete_ = 0;
        //铲球
        tackle_ = baller_.data.tackle * getReviseRate(0.4f, 0.4f, 0.05f);
        if (tackle_ < 0) tackle_ = 0;
        //扑救
        catchSaves_ = baller_.data.catchSaves * getReviseRate(0.9f, 0.05f, 0.05f);
        if (catchSaves_ < 0) catchSaves_ = 0;
        //开球
        kickOff_ = baller_.data.kickOff * getReviseRate(0.9f, 0.05f, 0.05f);
        if (kickOff_ < 0) kickOff_ = 0;
    }

    public float getReviseRate(float a, float b, float c)
    {
        // Abs on both values ignores their signs; a ratio above 1 pushes the factor past its
        // full-stamina value.
        float v = Mathf.Abs(baller_.hpValue) / Mathf.Abs(baller_.hpMaxValue);
        float vv = (float)v;
        // Rounds the percentage up to two decimals: a ratio of 0.123451 becomes 1234.51, then
        // 1235, then 12.35.
        vv *= 10000;
        vv = Mathf.CeilToInt(vv) / 100f;
        HPPercent = "体力百分比： " + vv +" %";
        HPPer = vv.ToString();

        // Uses the unrounded ratio, so the rounding only affects the strings; for the speed curve
        // at v = 0.5 this gives 0.05 + 0.15 + 0.5 = 0.7.
        return a * (v * v) + b * v + c;
    }

    public float speed
    {
        get
        {
            //速度
            speed_ = baller_.data.speed * getReviseRate(0.2f, 0.3f, 0.5f);
            if (speed_ < 0) speed_ = 0;

            return speed_;
        }
    }


    public float header
    {
        get
        {
            //头球
            header_ = baller_.data.header * getReviseRate(0.0f, 0.2f, 0.8f);
            if (header_ < 0) header_ = 0;
            return header_;
        }
    }


    /// <summary>
    /// Same source attribute and curve as shootStrength, so both return the same number; they
    /// differ only in which field caches it.
    /// </summary>
    public float shootDistanse
    {
        get
        {
            //射速
            shootDistanse_ = baller_.data.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shootDistanse_ < 0) shootDistanse_ = 0;
            return shootDistanse_;
        }
    }


    public float shootStrength
    {
        get
        {
            //射速
            shootStrength_ = baller_.data.shootStrength * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shootStrength_ < 0) shootStrength_ = 0;
            return shootStrength_;
        }
    }



    public float shoot
    {
        get
        {
            //射门
            shoot_ = baller_.data.shoot * getReviseRate(0.0f, 0.2f, 0.8f);
            if (shoot_ < 0) shoot_ = 0;
            return shoot_;
        }
    }


    public float passBall
    {
        get
        {
            //传球
            passBall_ = baller_.data.passBall * getReviseRate(0.0f, 0.2f, 0.8f);
            if (passBall_ < 0) passBall_ = 0;
            return passBall_;
        }
    }


    public float dribbling
    {
        get
        {
            //带球
            dribbling_ = baller_.data.dribbling * getReviseRate(0.4f, 0.4f, 0.05f);
            if (dribbling_ < 0) dribbling_ = 0;
            return dribbling_;
        }
    }


    public float spot
    {
        get
        {
            //盯防
            spot_ = baller_.data.spot * getReviseRate(0.02f, 0.97f, 0.01f);
            if (spot_ < 0) spot_ = 0;
            return spot_;
        }
    }


    public float compete
    {
        get
        {
            //争顶
            compete_ = baller_.data.compete * getReviseRate(0.0f, 0.2f, 0.8f);
            if (compete_ < 0) compete_ = 0;
            return compete_;
        }
    }


    public float tackle
    {
        get
        {
            //铲球
            tackle_ = baller_.data.tackle * getReviseRate(0.4f, 0.4f, 0.05f);
            if (tackle_ < 0) tackle_ = 0;
            return tackle_;
        }
    }


    public float catchSaves
    {
        get
        {
            //扑救
            catchSaves_ = baller_.data.catchSaves * getReviseRate(0.9f, 0.05f, 0.05f);
            if (catchSaves_ < 0) catchSaves_ = 0;
            return catchSaves_;
        }
    }


    public float kickOff
    {
        get
        {
            //开球
            kickOff_ = baller_.data.kickOff * getReviseRate(0.9f, 0.05f, 0.05f);
            if (kickOff_ < 0) kickOff_ = 0;
            return kickOff_;
        }
    }

}
