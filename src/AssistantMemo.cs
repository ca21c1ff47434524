/// <summary>
/// Table row holding an assistant memo with its type, action name, action and wait times, and face
/// id.
/// </summary>
public class AssistantMemo : CCTableEnity{
    public AssistantMemo():base(){}

    [CCTableCol] public int type;
    [CCTableCol] public string action;
    [CCTableCol] public string memo;
    [CCTableCol] public float actionTime;
    [CCTableCol] public float waitTime;
    [CCTableCol] public int faceId;
}
