/*
 * Toggles a panel between a collapsed height of 38 and an expanded height of 191 each time
 * moveButton_ is clicked. icon_ is rotated 180 degrees while the panel is open. isOpen_ holds the
 * current state; it is read once from the panel's height in Start and flipped after each click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChatMove : MonoBehaviour {
    [SerializeField] private RectTransform panel_;
    [SerializeField] private RectTransform icon_;
    [SerializeField] private Button moveButton_;

    private bool isOpen_;
    // Use this for initialization    
    void Start() {
        // A height over 150 counts as open, so a panel authored at 191 starts open and one at 38
        // starts closed.
        isOpen_ = panel_.sizeDelta.y > 150;
        if (isOpen_) {
            icon_.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        moveButton_.onClick.AddListener(onClick);
    }

    private void Destroy() {
        moveButton_.onClick.RemoveListener(onClick);
    }

    private void onClick() {
        StartCoroutine(SyncClick());
    }

    IEnumerator SyncClick() {
        yield return new WaitForEndOfFrame();
        // Stops any resize or move still running, so a quick second click animates from the
        // panel's current size.
        panel_.stopAllAction();
        if (isOpen_) {
            icon_.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // Height and anchored y are eased to the same target, 38 here and 191 when opening,
            // over 0.15 seconds.
            panel_.runAction(new CCEaseBackOut(new CCResizeToAP(new Vector2(panel_.sizeDelta.x, 38), 0.15f)));
            panel_.runAction(new CCEaseBackOut(new CCMoveToAP(new Vector2(panel_.anchoredPosition.x, 38), 0.15f)));

        }
        else {            
            icon_.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            panel_.runAction(new CCEaseBackOut(new CCResizeToAP(new Vector2(panel_.sizeDelta.x, 191), 0.15f)));
            panel_.runAction(new CCEaseBackOut(new CCMoveToAP(new Vector2(panel_.anchoredPosition.x, 191), 0.15f)));
        }
        // The flag flips as soon as the actions start, not when they finish.
        isOpen_ = !isOpen_;

    }
}
