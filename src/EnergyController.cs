/*
 * Shows the club's energy as coloured "current/max" text and runs a refill countdown while energy
 * is below the cap. prepareContent pulls the remaining refill time from the server and splits it
 * into minutes and seconds. updateValue keeps the display in step with playerClub and ticks the
 * countdown once per second. When the countdown reaches zero, countTimeAddEnergy raises the
 * displayed value, restarts a five-minute wait and triggers a resync. A click opens the energy
 * exchange board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EnergyController : MoneyController {

    bool timeStart = false;

    int mm, ss, correctCounter;

    float elapsedTime_;

    int realV;

    /// <summary>
    /// Last energy value drawn, so the text is redrawn only when playerClub.energy changes.
    /// </summary>
    int oldEnergy;

    void Start () {

        btn_.onClick.AddListener (click);

        onStartReady ();

        oldEnergy = GM.current.playerClub.energy;

        applayText ();
    }

    protected override IEnumerator prepareContent () {

        var wrapper = new GetEnergyTimeWrapper ();

        yield return StartCoroutine (wrapper.sync ());

        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory ();

        // A surplusTime of -99 leaves the countdown untouched; otherwise milliseconds become
        // mm:ss, e.g. 125000 gives ss 125, then mm 2, ss 5.
        if (wrapper.surplusTime != -99) {

            timeStart = true;

            ss = wrapper.surplusTime / 1000;

            if (ss > 60) {

                mm = ss / 60;

                ss = ss % 60;
            }
        }

        cacheValue_ = realValue ();

        applayText ();
    }

    protected override void OnEnable () {

        // At or above the cap there is no refill timer, so the server sync is skipped.
        if (GM.current.playerClub.energy >= GM.current.playerClub.curMaxEnergy) {

            return;
        }

        StartCoroutine (prepareContent ());
    }

    protected override void onStartReady () {

        base.onStartReady ();

        tipDataId = 6;
    }

    protected override int realValue () {

        return GM.current.playerClub.energy;
    }

    protected override void applayText () {

        realV = realValue ();

        // Green when energy reaches fullEnergy, otherwise white; with energy 8, fullEnergy 10 and
        // curMaxEnergy 12 this gives a white "8/12".
        text_.text = string.Format ("<color={0}>{1}</color>/{2}", realV >= GM.current.playerClub.fullEnergy ? "#00ff00" : "#ffffff", realV, GM.current.playerClub.curMaxEnergy);
    }

    protected void countTimeAddEnergy () {

        // Advances only the local copy, ahead of the server value, which arrives on the next
        // resync.
        realV++;

        if (realV < GM.current.playerClub.curMaxEnergy) {

            text_.text = string.Format ("<color={0}>{1}</color>/{2}", realV >= GM.current.playerClub.fullEnergy ? "#00ff00" : "#ffffff", realV, GM.current.playerClub.curMaxEnergy);
        } else {

            // Caps the shown number at curMaxEnergy.
            text_.text = string.Format ("<color={0}>{1}</color>/{2}", realV >= GM.current.playerClub.fullEnergy ? "#00ff00" : "#ffffff", GM.current.playerClub.curMaxEnergy, GM.current.playerClub.curMaxEnergy);
        }

        if (realV != GM.current.playerClub.curMaxEnergy) {

            timeStart = true;

            mm = 5;

            ss = 0;
        }
    }

    protected override IEnumerator onSyncClick () {
        
        CMM.current.ui.showScale<EnergyExchangeBoard> ();

        yield return new WaitForEndOfFrame ();
    }

    protected override void updateValue (float deltaTime) {

        // At the cap the timer stops, and the text is redrawn only if energy changed since the
        // last draw.
        if (GM.current.playerClub.energy >= GM.current.playerClub.curMaxEnergy) {
            if (oldEnergy != GM.current.playerClub.energy) {
                applayText ();
                oldEnergy = GM.current.playerClub.energy;
            }
            return;
        }

        if (GM.current.playerClub.energy < GM.current.playerClub.curMaxEnergy) {

            if (GM.current.playerClub.surplusTime != -99) {

                timeStart = true;

                // Reread from surplusTime on every call, so the per-second decrement below is what
                // moves the displayed countdown.
                ss = GM.current.playerClub.surplusTime / 1000;

                if (ss > 60) {

                    mm = ss / 60;

                    ss = ss % 60;
                }
            }

            applayText ();
        }

        if (timeStart) {
            if (oldEnergy != GM.current.playerClub.energy) {
                applayText ();
                oldEnergy = GM.current.playerClub.energy;
            }
                
            elapsedTime_ += Time.deltaTime;

            if (elapsedTime_ > 1) {

                elapsedTime_ = 0;

                if (ss <= 0) {

                    if (mm <= 0) {

                        correctCounter++;

                        timeStart = false;

                        countTimeAddEnergy ();

                        if (icon_.transform.numberOfRunningActions () > 0)
                            return;
                        
                        // Skipped while a previous pulse is still running; that early return also
                        // defers the resync check to a later tick.
                        icon_.transform.runActions (
                            new CCScaleTo (1.1f, 0.25f),
                            new CCScaleTo (1, 0.1f));

                    } else {

                        mm--;

                        GM.current.playerClub.surplusTime -= 1000;
                    }

                } else {

                    GM.current.playerClub.surplusTime -= 1000;

                    ss = GM.current.playerClub.surplusTime / 1000;

                    // A negative remaining time means the local count has overrun, so fresh data
                    // is fetched.
                    if (ss < 0)
                        StartCoroutine (prepareContent ());

                    if (ss > 60) {

                        mm = ss / 60;

                        ss = ss % 60;
                    }
                }

                if (correctCounter >= 1) {

                    StartCoroutine (prepareContent ());

                    correctCounter = 0;
                }
            }
        }
    }
}
