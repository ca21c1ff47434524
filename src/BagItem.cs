/*
 * Displays one bag entry: loadData fills the quality frame, item icon, debris frame, count and
 * name from an Item and keeps that Item in item_. Awake wires ItemButton_ so that a press plays
 * the button sound and runs the virtual OnItemClick coroutine. Subclasses react to clicks by
 * overriding that coroutine, and can also override loadData.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BagItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text count_;

    [SerializeField]
    protected Button ItemButton_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    protected Image fetterImage_;

    [SerializeField]
    protected Image fetterIconImage_;

    protected Item item_;

    public Transform boardParent;

    void Awake()
    {
        ItemButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Both fetter images are hidden first, so a reused entry keeps nothing from its previous item.
    /// Only the FetterLevelUpDebris branch below turns them back on.
    /// </summary>
    virtual public void loadData(Item item)
    {
        item_ = item;

        fetterImage_.gameObject.SetActive(false);
        fetterIconImage_.gameObject.SetActive(false);

        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        count_.text = item_.number.ToString();
       

        // The debris frame shows for the five listed types, except a CardSoulStone whose id is
        // 99999. Every other type hides it.
        switch (item_.type)
        {
            case ClassType.ArmorDebris:
            case ClassType.CardSoulStone:
            case ClassType.ConsumeItemDebris:
            case ClassType.DesignScrollDebris:
            case ClassType.FreeArmorDebris:
                debirsAvatar_.gameObject.SetActive(true);
                if ((item_.type == ClassType.CardSoulStone) && (item_.id == 99999))
                {
                    debirsAvatar_.gameObject.SetActive(false);
                }
                break;
           
            default:
                debirsAvatar_.gameObject.SetActive(false);

                if (item_.type == ClassType.FetterLevelUpDebris)
                {
                    fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);
                    fetterImage_.gameObject.SetActive(item_.id != 99999);
                    fetterIconImage_.gameObject.SetActive(item_.id != 99999);
                }
                break;
        }
        nameText_.text = item.name;      
    }

    protected void click()
    {
        

        CMM.current.playSoundEffect("Audio/hitButton");
        
        StartCoroutine(OnItemClick());
    }

    /// <summary>
    /// The base version only waits for the end of the frame; overrides supply the real click
    /// handling.
    /// </summary>
    virtual protected IEnumerator OnItemClick()
    {
        yield return new WaitForEndOfFrame();
    }

    virtual public void showFrist()
    {

    }
}
