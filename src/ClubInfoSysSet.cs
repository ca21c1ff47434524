/*
 * Settings panel with paired on/off buttons for reminder options, whose state is saved per account
 * on disk. Awake builds the account key, loads the saved flags and shows one button of each pair.
 * If nothing is saved yet, it creates all-zero flags and writes them. The arena-match buttons flip
 * their flag, save it and swap which button is visible. The close button closes the panel and
 * shows ClubInfoBoard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ClubInfoSysSet : CCMaskBehaviour
{

    [SerializeField]
    protected Button energyOpen12_;
    [SerializeField]
    protected Button energyClose12_;
    [SerializeField]
    protected Button energyOpen18_;
    [SerializeField]
    protected Button energyClose18_;
    [SerializeField]
    protected Button energyOpen21_;
    [SerializeField]
    protected Button energyClose21_;
    [SerializeField]
    protected Button storeOpen9_;
    [SerializeField]
    protected Button storeClose9_;
    [SerializeField]
    protected Button storeOpen21_;
    [SerializeField]
    protected Button storeClose21_;
    [SerializeField]
    protected Button onlineOpen_;
    [SerializeField]
    protected Button onlineClose_;
    [SerializeField]
    protected Button drawCardOpen_;
    [SerializeField]
    protected Button drawCardClose_;
    [SerializeField]
    protected Button energyFullOpen_;
    [SerializeField]
    protected Button energyFullClose_;
    [SerializeField]
    protected Button skillPointOpen_;
    [SerializeField]
    protected Button skillPointClose_;
    [SerializeField]
    protected Button arenaMatchOpen_;
    [SerializeField]
    protected Button arenaMatchClose_;
    [SerializeField]
    protected Button close_;

    /// <summary>
    /// Holds the flags behind every button pair. Awake loads or creates it, so it is never null
    /// after Awake, and the arena-match handlers update it in place before saving it.
    /// </summary>
    SysDiskData sysDiskData;

   
    /// <summary>
    /// Account-specific key used both for loading and for saving, so settings from different
    /// accounts or areas do not overwrite each other.
    /// </summary>
    String soleStr;
    void Awake()
    {
        // For example, channel 3, area 12 and account 4567 give the key "3_12_4567". It must be
        // built before the load below, which depends on it.
        soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);

        // In this class only the arena-match pair and the close button get click listeners. The
        // other pairs are set up for display only.
        arenaMatchOpen_.onClick.AddListener(arenaMatchOpenClick);
        arenaMatchClose_.onClick.AddListener(arenaMatchCloseClick);

        close_.onClick.AddListener(click);

        // Returns null when no saved data exists for this key, and that case is handled in the
        // else branch.
        this.sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(soleStr + "_SysDiskData");
        if (this.sysDiskData != null)
        {

            // Every pair below follows the same rule: a flag of 0 shows the Open button and any
            // other value shows the Close button, so exactly one button of each pair is visible.
            if (this.sysDiskData.flagOfEnergy12 == 0)
            {
                energyOpen12_.gameObject.SetActive(true);
                energyClose12_.gameObject.SetActive(false);
            }
            else
            {
                energyOpen12_.gameObject.SetActive(false);
                energyClose12_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfEnergy18 == 0)
            {
                energyOpen18_.gameObject.SetActive(true);
                energyClose18_.gameObject.SetActive(false);
            }
            else
            {
                energyOpen18_.gameObject.SetActive(false);
                energyClose18_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfEnergy21 == 0)
            {
                energyOpen21_.gameObject.SetActive(true);
                energyClose21_.gameObject.SetActive(false);
            }
            else
            {
                energyOpen21_.gameObject.SetActive(false);
                energyClose21_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfStore9 == 0)
            {
                storeOpen9_.gameObject.SetActive(true);
                storeClose9_.gameObject.SetActive(false);
            }
            else
            {
                storeOpen9_.gameObject.SetActive(false);
                storeClose9_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfStore21 == 0)
            {
                storeOpen21_.gameObject.SetActive(true);
                storeClose21_.gameObject.SetActive(false);
            }
            else
            {
                storeOpen21_.gameObject.SetActive(false);
                storeClose21_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfEnergyFull == 0)
            {
                energyFullOpen_.gameObject.SetActive(true);
                energyFullClose_.gameObject.SetActive(false);
            }
            else
            {
                energyFullOpen_.gameObject.SetActive(false);
                energyFullClose_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfSkillPointFull == 0)
            {
                skillPointOpen_.gameObject.SetActive(true);
                skillPointClose_.gameObject.SetActive(false);
            }
            else
            {
                skillPointOpen_.gameObject.SetActive(false);
                skillPointClose_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfOnLineRemind == 0)
            {
                onlineOpen_.gameObject.SetActive(true);
                onlineClose_.gameObject.SetActive(false);
            }
            else
            {
                onlineOpen_.gameObject.SetActive(false);
                onlineClose_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfDrawCard == 0)
            {
                drawCardOpen_.gameObject.SetActive(true);
                drawCardClose_.gameObject.SetActive(false);
            }
            else
            {
                drawCardOpen_.gameObject.SetActive(false);
                drawCardClose_.gameObject.SetActive(true);
            }
            if (this.sysDiskData.flagOfArenaMatch == 0)
            {
                arenaMatchOpen_.gameObject.SetActive(true);
                arenaMatchClose_.gameObject.SetActive(false);
            }
            else
            {
                arenaMatchOpen_.gameObject.SetActive(false);
                arenaMatchClose_.gameObject.SetActive(true);
            }
        }
        else
        {
            // First run for this account: starts with fresh data, shows the Open button of every
            // pair and then writes the defaults to disk.
            this.sysDiskData = new SysDiskData();

            arenaMatchOpen_.onClick.AddListener(arenaMatchOpenClick);
            arenaMatchClose_.onClick.AddListener(arenaMatchCloseClick);

            energyOpen12_.gameObject.SetActive(true);
            energyClose12_.gameObject.SetActive(false);
            energyOpen18_.gameObject.SetActive(true);
            energyClose18_.gameObject.SetActive(false);
            energyOpen21_.gameObject.SetActive(true);
            energyClose21_.gameObject.SetActive(false);
            storeOpen9_.gameObject.SetActive(true);
            storeClose9_.gameObject.SetActive(false);
            storeOpen21_.gameObject.SetActive(true);
            storeClose21_.gameObject.SetActive(false);
            onlineOpen_.gameObject.SetActive(true);
            onlineClose_.gameObject.SetActive(false);
            drawCardOpen_.gameObject.SetActive(true);
            drawCardClose_.gameObject.SetActive(false);
            energyFullOpen_.gameObject.SetActive(true);
            energyFullClose_.gameObject.SetActive(false);
            skillPointOpen_.gameObject.SetActive(true);
            skillPointClose_.gameObject.SetActive(false);
            arenaMatchOpen_.gameObject.SetActive(true);
            arenaMatchClose_.gameObject.SetActive(false);

            // Sets each flag explicitly to 0, which matches the Open buttons made visible above.
            this.sysDiskData.flagOfBackgroudMusic = 0;
            this.sysDiskData.flagOfsoundEffect = 0;
            this.sysDiskData.flagOfsoundEffectBackup1 = 0;
            this.sysDiskData.flagOfsoundEffectBackup2 = 0;
            this.sysDiskData.flagOfsoundEffectBackup3 = 0;
            this.sysDiskData.flagOfsoundEffectBackup4 = 0;
            this.sysDiskData.flagOfsoundEffectBackup5 = 0;
            this.sysDiskData.flagOfcommentary = 0;
            this.sysDiskData.flagOfEnergy12 = 0;
            this.sysDiskData.flagOfEnergy18 = 0;
            this.sysDiskData.flagOfEnergy21 = 0;
            this.sysDiskData.flagOfStore9 = 0;
            this.sysDiskData.flagOfStore21 = 0;
            this.sysDiskData.flagOfEnergyFull = 0;
            this.sysDiskData.flagOfSkillPointFull = 0;
            this.sysDiskData.flagOfOnLineRemind = 0;
            this.sysDiskData.flagOfArenaMatch = 0;

            // Saves right away, so the next Awake finds data on disk and takes the loaded branch.
            sysDiskData.saveResponse(soleStr);
        }
    }

    /// <summary>
    /// Closes this panel first and then opens the club info board in its place.
    /// </summary>
    void click()
    {
        transform.CCClose(true);
        CMM.current.ui.show<ClubInfoBoard>();
 
    }

  
    /// <summary>
    /// Pressing Open stores 1, which Awake reads as "show Close". For example, after this click and
    /// a reopen, flagOfArenaMatch is 1, so only arenaMatchClose_ is shown.
    /// </summary>
    protected void arenaMatchOpenClick()
    {
        sysDiskData.flagOfArenaMatch = 1;
        // Saves before changing the buttons, so the file matches the visible state from this click
        // onward.
        sysDiskData.saveResponse(soleStr);
        arenaMatchOpen_.gameObject.SetActive(false);
        arenaMatchClose_.gameObject.SetActive(true);
    }
    /// <summary>
    /// Reverse of the open handler: stores 0 and shows the Open button again.
    /// </summary>
    protected void arenaMatchCloseClick()
    {
        sysDiskData.flagOfArenaMatch = 0;
        sysDiskData.saveResponse(soleStr);
        arenaMatchOpen_.gameObject.SetActive(true);
        arenaMatchClose_.gameObject.SetActive(false);
    }
}
