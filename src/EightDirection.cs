using UnityEngine;
using UnityEngine.EventSystems;

public partial class EightDirection : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {
    [SerializeField] protected GameObject getParent_;
    [SerializeField] protected GameObject joystickButton_;
    [SerializeField] protected GameObject buttonFx_;
    public bool isEnable= true;
    public void click() {
        isTouch = true;
    }

    public void resetJoystickValue() {
        isDrag = false;
        joystickButton_.transform.localPosition = startPos;
        joystickH = 0;
        joystickV = 0;
    }

    int getIndex() {
        Vector2 dragDistance = dragEndPosition - dragStartPosition;
        float dragDistanceX = dragDistance.x;
        float dragDistanceY = dragDistance.y;
        int index = 0;
        float angle = Mathf.Atan2(dragDistanceX, dragDistanceY) * Mathf.Rad2Deg;
        //Up

        if (angle >= -22.5f && angle <= 22.5f) {
            index = 1;
            Direction_ = EightDirections.DirectionUp;
        }

        //Right Up
        if (angle >= 22.5f && angle <= 67.5f) {
            index = 2;
            Direction_ = EightDirections.DirectionRightUp;
        }
        //Right
        if (angle >= 67.5f && angle <= 112.5f) {
            index = 3;
            Direction_ = EightDirections.DirectionRight;
        }
        //Right Down
        if (angle >= 112.5f && angle <= 157.5f) {
            index = 4;
            Direction_ = EightDirections.DirectionRightDown;
        }
        //Down
        if (angle >= 157.5f || angle <= -157.5f) {
            index = 5;
            Direction_ = EightDirections.DirectionDown;
        }
        //Left Down
        if (angle >= -157.5f && angle <= -112.5) {
            index = 6;
            Direction_ = EightDirections.DirectionLeftDown;
        }
        //Left
        if (angle >= -112.5f && angle <= -67.5) {
            index = 7;
            Direction_ = EightDirections.DirectionLeft;
        }
        //Left Up
        if (angle >= -67.5f && angle <= -22.5) {
            index = 8;
            Direction_ = EightDirections.DirectionLeftUp;
        }
        return index;
    }

    int getShowIndex() {
        Vector2 dragDistance =  dragPos-dragStartPosition;
        float dragDistanceX = dragDistance.x;
        float dragDistanceY = dragDistance.y;
        int index = 0;
        float angle = Mathf.Atan2(dragDistanceX, dragDistanceY) * Mathf.Rad2Deg;
        //Up

        if (angle >= -22.5f && angle <= 22.5f) {
            index = 1;
        }

        //Right Up
        if (angle >= 22.5f && angle <= 67.5f) {
            index = 2;
        }
        //Right
        if (angle >= 67.5f && angle <= 112.5f) {
            index = 3;
        }
        //Right Down
        if (angle >= 112.5f && angle <= 157.5f) {
            index = 4;
        }
        //Down
        if (angle >= 157.5f || angle <= -157.5f) {
            index = 5;
        }
        //Left Down
        if (angle >= -157.5f && angle <= -112.5) {
            index = 6;
        }
        //Left
        if (angle >= -112.5f && angle <= -67.5) {
            index = 7;
        }
        //Left Up
        if (angle >= -67.5f && angle <= -22.5) {
            index = 8;
        }
        return index;
    }

    public void openEnable() {
        isEnable = true;
    }

    public void closeEnable() {
        isEnable = false;
    }

    void Awake() {
        buttonFx_.gameObject.SetActive(false);
        isDrag = false;
        startPos = joystickButton_.transform.localPosition;
    }
    public void OnBeginDrag(PointerEventData eventData) {
        if (!isEnable) {
            return;
        }
        if (CoreGameManager.current.matchState == MatchState.FreeKick||
            CoreGameManager.current.matchState==MatchState.LineHandBall) {
            return;
        }
        buttonFx_.gameObject.SetActive(false);
        buttonFx_.gameObject.SetActive(true);
        isDrag = true;
        dragStartPosition = eventData.position;
        index_ = 0;
#if (_ALL_ && UNITY_ANDROID && _CANVAS_)
        CMM.current.playSoundEffect("Audio/passTap");
#endif
    }

    void showSelection(int index) {
        if (arrows.Length == 0 || index<=0) {
            return;
        }
        setDisable(index);
        lastArrow_ = arrows[index - 1].gameObject;
        lastIndex_ = index;
    }

    void setDisable(int index) {
        //value=-1，为谁都不激活
        if(index==-1)
        {
            if (lastArrow_ != null) {
                lastArrow_.SetActive(false);
            }     
            lastIndex_ = 0;
            return;
        }
        if (index != lastIndex_) {
            if (lastArrow_ != null) {
                lastArrow_.SetActive(false);
            }
            arrows[index - 1].SetActive(true);
        }
    }

    public void OnDrag(PointerEventData eventData) {
        if (!isEnable) {
            return;
        }
        if (CoreGameManager.current.matchState == MatchState.FreeKick ||
           CoreGameManager.current.matchState == MatchState.LineHandBall) {
            return;
        }

        dragPos = eventData.position;
        CoreGameManager.current.useForJoystickValueX = joystickH;
        CoreGameManager.current.useForJoystickValueY = joystickV;
        CoreGameManager.current.isJoystickOnDrag = true;
        index_ = getShowIndex();

        if (lastIndex_ != index_) {
            showSelection(index_);
        }
    }

    void Update() {
        if (!isEnable) {
            return;
        }
        if (CoreGameManager.current.matchState == MatchState.FreeKick ||
          CoreGameManager.current.matchState == MatchState.LineHandBall) {
            return;
        }
        if (isDrag) {
            var distance = Vector3.Distance(dragPos, dragStartPosition);
            var dis = dragPos - dragStartPosition;

            if (distance > 150) {
                              distance = 150;
                          }
            joystickButton_.transform.localPosition = dis.normalized * distance;
            
        
            joystickH = (float)dis.x / 100;
            joystickV = (float)dis.y / 100;
        } else {
            if (isTouch) {
               
                isTouch = false;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        if (!isEnable) {
            return;
        }
        if (CoreGameManager.current.matchState == MatchState.FreeKick ||
          CoreGameManager.current.matchState == MatchState.LineHandBall) {
            return;
        }
        setDisable(-1);
        isTouch = false;
        isDrag = false;
        joystickButton_.transform.localPosition = startPos;
        dragEndPosition = eventData.position;
        getIndex();

        if (CoreGameManager.current.LockEightDirection) {
            return;
        }

        if (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass) {
            if (Direction_ != EightDirections.DirectionRight) {
                if (GM.current.playerClub.is2PersonPassMeiXiPassToSuYaLeiSi()) {
                    return;
                }
            }
        }
            CoreGameManager.current.useForJoystickValueX = joystickH;
            CoreGameManager.current.useForJoystickValueY = joystickV;

          
            CoreGameManager.current.isUseJoystickMove = true;
            if (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA || (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB && GM.current.playerClub.pvpState == "runasclient")) {
                if (CoreGameManager.current.isUseJoystickMove) {
                CoreGameManager.current.eightDirection = Direction_;
                    if (CoreGameManager.current.matchState == MatchState.LineHandBall) {
                        //认为玩家在失控球后方
                        if (CoreGameManager.current.lastHoldingBaller.transform.position.x > 0) {
                            if (index_ == 1 || index_ == 2 || index_ == 8) {
                                CoreGameManager.current.aiJoystickManager.changeState(JoyState.EightDirection);
                                CoreGameManager.current.isJoystickOnDrag = false;
                            } else {
                                return;
                            }
                        } else if (index_ == 4 || index_ == 5 || index_ == 6) {
                            CoreGameManager.current.aiJoystickManager.changeState(JoyState.EightDirection);
                            CoreGameManager.current.isJoystickOnDrag = false;
                        } else {
                            return;
                        }
                    }

                 CoreGameManager.current.aiJoystickManager.changeState(JoyState.EightDirection);
                    CoreGameManager.current.isUseJoystickMove = false;
                }
            }
             
          
        CoreGameManager.current.isJoystickOnDrag = false;
    }

    private void OnEnable() {
        setDisable(-1);
        joystickButton_.transform.localPosition = startPos;
        buttonFx_.gameObject.SetActive(false);
    }
    
   private static float joystickH;
    private static float joystickV;
    private bool isDrag;
 
    private Vector3 startPos;
    private Vector2 dragStartPosition;
    private Vector2 dragEndPosition;
    private Vector2 dragPos;

    bool isTouch;

    private int index_;
    [SerializeField] GameObject[] arrows;
    GameObject lastArrow_;
    int lastIndex_;
    
    EightDirections Direction_;
}
