/// <summary>
/// Table row types for assistant jerseys and for their property effects, with every column filled
/// through CCTableCol. The two Fashion subclasses declare nothing of their own, so they reuse the
/// same columns under a separate type.
/// </summary>
public class AssistantJersey : CCTableEnity{
    public AssistantJersey():base(){}

    [CCTableCol] public int id;
    [CCTableCol] public string name;
    [CCTableCol] public int qualityId;
    [CCTableCol] public int badgeId;
    [CCTableCol] public int resId;
    [CCTableCol] public int model;
    [CCTableCol] public string material;
    [CCTableCol] public string jersey;
    [CCTableCol] public bool dressNow;
    [CCTableCol] public string memo;
    [CCTableCol] public int property;
    [CCTableCol] public string modelName;
}

public class AssistantJerseyFashion : AssistantJersey{
    public AssistantJerseyFashion():base(){}
}

public class AssistantJerseyProperty : CCTableEnity{
    public AssistantJerseyProperty():base(){}

    /// <summary>
    /// effectValue is kept as a string, while the per-attribute bonuses in the same row are floats.
    /// </summary>
    [CCTableCol] public AssistantPropertyEffectType effectType;
    [CCTableCol] public string effectValue;
    [CCTableCol] public int target;
    [CCTableCol] public AttributeType attributeType;
    [CCTableCol] public float header;
    [CCTableCol] public float shootStrength;
    [CCTableCol] public float shoot;
    [CCTableCol] public float passBall;
    [CCTableCol] public float dribbling;
    [CCTableCol] public float spot;
    [CCTableCol] public float compete;
    [CCTableCol] public float tackle;
    [CCTableCol] public float catchSaves;
    [CCTableCol] public float kickOff;
    [CCTableCol] public float speed;
    [CCTableCol] public float energy;
    [CCTableCol] public string meno;
}

public class AssistantJerseyPropertyFashion : AssistantJerseyProperty{
    public AssistantJerseyPropertyFashion():base(){}
}
