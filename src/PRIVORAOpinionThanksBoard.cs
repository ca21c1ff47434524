using UnityEngine;

public class PRIVORAOpinionThanksBoard : PRIVORAMaskBehaviour
{

}
