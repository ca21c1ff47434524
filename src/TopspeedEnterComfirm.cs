/*
 * Confirms entry into a top-speed match. Cancel closes the dialog through UIExtend.CCClose, and
 * confirm plays a sound and runs a StartTopSpeedWrapper sync. loadData must supply the match item
 * first. After a successful sync, that item and the sibling TopspeedMatchBoard are notified, and
 * then the dialog destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TopspeedEnterComfirm : MonoBehaviour {
    [SerializeField]
    protected Button cancelButton_ = null;

    [SerializeField]
    protected Button confirmButton_ = null;

  TopspeedMatchItem topspeedMatchItem_;
	void Start () 
    {
        cancelButton_.onClick.AddListener(cancelButton_click);
        confirmButton_.onClick.AddListener(confirmButton_click);
	}

    private void cancelButton_click()
    {
        UIExtend.CCClose(transform, true);
    }

    private void confirmButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(confirmIe());
    }

    private IEnumerator confirmIe()
    {
        var charge = new StartTopSpeedWrapper();
        yield return StartCoroutine(charge.sync());
        // On a server error the dialog stays open and neither the item nor the board is notified.
        if (charge.hasServerError)
        {
            yield break;
        }
        // Server data is copied to memory before the item and the board react, so they see the
        // updated state.
        charge.syncToMemory();
        topspeedMatchItem_.confirmButonHit();
        transform.parent.GetComponentInChildren<TopspeedMatchBoard>().confirmBoardHitButton();
        MonoBehaviour.DestroyImmediate(gameObject);
    }
    public void loadData(TopspeedMatchItem topspeedMatchItem)
    {
        topspeedMatchItem_ = topspeedMatchItem;
    }
}
