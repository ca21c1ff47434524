using DFHotFixer;
using UnityEngine;

public class PRIVORAOpinionThanksBoard : PRIVORAMaskBehaviour
{

}
