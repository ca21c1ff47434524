/*
 * A buff table row whose cardPropertyName and cardProperty are looked up lazily from
 * cardPropertyId through PRIVORAEntityFactory and then cached. ShallowCopy clears those caches in
 * the copy.
 */
using UnityEngine;

public class PRIVORABuff : PRIVORATableEnity
{
	[PRIVORATableCol]
	public int skillId;
	[PRIVORATableCol]
	public int skillTarget;
	[PRIVORATableCol]
	public int skillPr;
	[PRIVORATableCol]
	public int fxId;
	[PRIVORATableCol]
	public int fxPosition;
	[PRIVORATableCol]
	public float duration;

	//弹开条件
	[PRIVORATableCol]
	public int removeCondition;
	[PRIVORATableCol]
	public int beginLevel;
    [PRIVORATableCol]
	public int limitLevel;
	//是否成倍数增加
	[PRIVORATableCol]
	public bool isMaxValue;
	[PRIVORATableCol]
	public int repeatCount;
	[PRIVORATableCol]
	public bool isMinus;
	[PRIVORATableCol]
	public int cardPropertyId;
	[PRIVORATableCol]
	public float seed;
	[PRIVORATableCol]
	public float factor;

	//在卡片界面
	private string cardPropertyName_;
	public string cardPropertyName
	{
		get
		{
			// The lookup runs only for a positive id; with an id of 0 or less the result stays
			// null. Once a name is cached, it is kept even if cardPropertyId changes later. A null
			// name from the factory is looked up again on the next read.
			if (cardPropertyName_ == null && cardPropertyId > 0)
			{
				cardPropertyName_ = PRIVORAEntityFactory.create<PRIVORACardMatchProperty>(cardPropertyId).name;
			}
			return cardPropertyName_;
		}
	}

	private PRIVORACardMatchProperty cardProperty_;
	public PRIVORACardMatchProperty cardProperty
	{
		get
		{
			// This cache is separate from cardPropertyName_, so reading both properties calls the
			// factory twice for the same id.
			if (cardProperty_ == null && cardPropertyId > 0)
			{
                cardProperty_ = PRIVORAEntityFactory.create<PRIVORACardMatchProperty>(cardPropertyId);
			}
			return cardProperty_;
		}
	}

	public PRIVORABuff ShallowCopy()
	{
		// The property's name and row are cached from cardPropertyId, so the copy looks them up
		// again for its own id.
		PRIVORABuff buff = (PRIVORABuff)this.MemberwiseClone();
		buff.cardPropertyName_ = null;
		buff.cardProperty_ = null;
		return buff;
	}
}
