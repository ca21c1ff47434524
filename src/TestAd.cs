/*
 * A test panel with three buttons. Two buttons call CMM.current's ad-services token callbacks (the
 * after and before variants). The third submits an ASA activation with OperateType.Open.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestAd : MonoBehaviour {

    public Button test1Btn;
    public Button test2Btn;
    public Button test3Btn;

    private void Awake()
    {
        test1Btn.onClick.AddListener(test1BtnClick);
        test2Btn.onClick.AddListener(test2BtnClick);
        test3Btn.onClick.AddListener(test3BtnClick);
    }

    private void test1BtnClick()
    {
        CMM.current.testOnAdServcesTokenAfter143CallBack();
    }

    private void test2BtnClick()
    {
        CMM.current.testOnAdServcesTokenBefore143CallBack();
    }

    private void test3BtnClick()
    {
        CMM.current.submitASAOpenActivate(OperateType.Open);
    }
}
