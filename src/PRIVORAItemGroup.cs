/// <summary>
/// A reward group: contexts is a ';'-separated list of "type,id,number" triples.
/// </summary>
public class PRIVORAItemGroup : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	[PRIVORATableCol]
	public string contexts;

	private PRIVORAItemGroupItem[] groupItems_;

	[PRIVORAIgnore]
	public PRIVORAItemGroupItem firstGroupItem
	{
		get
		{
			return groupItems[0];
		}
	}

	/// <summary>
	/// Parsed once from contexts and cached; null for an empty contexts. A trailing ';' is
	/// ignored, and an entry without exactly three fields leaves a null slot.
	/// </summary>
	[PRIVORAIgnore]
	public PRIVORAItemGroupItem[] groupItems
	{
		get
		{
			if (groupItems_ == null && contexts != "")
			{
				string[] strArray = contexts.Split(';');
				int count = strArray.Length - 1;
				if (strArray[count] != "")
				{
					count = strArray.Length;
				}
				groupItems_ = new PRIVORAItemGroupItem[count];
				for (int i = 0; i < count; i++)
				{
					string[] array = strArray[i].Split(',');
					if (array.Length == 3)
					{
						groupItems_[i] = new PRIVORAItemGroupItem
						{
							type = (PRIVORAClassType)int.Parse(array[0]),
							id = int.Parse(array[1]),
							number = int.Parse(array[2])
						};
					}
				}
			}
			return groupItems_;
		}
	}
}
