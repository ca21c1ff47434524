  /// <summary>
  /// Twelve float attributes as virtual auto-properties tagged CCTableCol, so subclasses such as
  /// CardStepsAttribute inherit the same columns and may override them.
  /// </summary>
  public class CardAttributeFactor : CCTableEnity {
	/// <summary>
	/// name has no CCTableCol attribute, unlike each property below.
	/// </summary>
	public string name;
	 
    [CCTableCol]
    public virtual float energy {
        get;set;
    }
    [CCTableCol]
    public virtual float speed {
        get; set;
    }
    [CCTableCol]
    public virtual float header {
        get; set;
    }
    [CCTableCol]
    public virtual float shootStrength {
        get; set;
    }
    [CCTableCol]
    public virtual float shoot {
        get; set;
    }
    [CCTableCol]
    public virtual float passBall {
        get; set;
    }
    [CCTableCol]
    public virtual float dribbling {
        get; set;
    }
    [CCTableCol]
    public virtual float spot {
        get; set;
    }
    [CCTableCol]
    public virtual float compete {
        get; set;
    }
    [CCTableCol]
    public virtual float tackle {
        get; set;
    }
    [CCTableCol]
    public virtual float catchSaves {
        get; set;
    }
    [CCTableCol]
    public virtual float kickOff {
        get; set;
    }
}
