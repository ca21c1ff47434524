/// <summary>
/// Holds a buff's settings as CCTableCol fields and resolves cardPropertyId on demand into a
/// CardMatchProperty through CCEntityFactory. The row and its name are cached in separate fields
/// that later reads reuse. The caches are only checked for null, so changing cardPropertyId after a
/// lookup keeps the old row and name.
/// </summary>
public class Buff : CCTableEnity {
	[CCTableCol]
	public int skillId;
	[CCTableCol]
	public int skillTarget;
	[CCTableCol]
	public int skillPr;
	[CCTableCol]
	public int fxId;
	[CCTableCol]
	public int fxPosition;
	[CCTableCol]
	public float duration;
	[CCTableCol]
	public int removeCondition;
	[CCTableCol]
	public int beginLevel;
	[CCTableCol]
	public int limitLevel;
	[CCTableCol]
	public bool isMaxValue;
	[CCTableCol]
	public int repeatCount;
	[CCTableCol]
	public bool isMinus;
	[CCTableCol]
	public int cardPropertyId;
	[CCTableCol]
	public float seed;
	[CCTableCol]
	public float factor;

	private string cardPropertyName_;
	public string cardPropertyName {
		get {
			// When cardPropertyId is 0 or below, nothing is looked up and every call returns null.
			// This getter fetches its own row rather than reading cardProperty_.
			if(cardPropertyName_ == null && cardPropertyId > 0) {
				cardPropertyName_ = CCEntityFactory.create<CardMatchProperty>(cardPropertyId).name;
			}
			return cardPropertyName_;
		}
	}

	private CardMatchProperty cardProperty_;
	public CardMatchProperty cardProperty {
		get {
			if(cardProperty_ == null && cardPropertyId > 0) {
				cardProperty_ = CCEntityFactory.create<CardMatchProperty>(cardPropertyId);
			}
			return cardProperty_;
		}	 
	}

	public Buff ShallowCopy() {
		// The property's name and row are cached from cardPropertyId, so the copy looks them up
		// again for its own id.
		Buff buff = (Buff)this.MemberwiseClone();
		buff.cardPropertyName_ = null;
		buff.cardProperty_ = null;
		return buff;
	}
}
