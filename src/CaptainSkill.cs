/// <summary>
/// Captain skill columns: an attribute type, one float per player attribute, and a buffId string.
/// buffIdOneEffect reads buffId as one cached int, and buffIds reads it as a comma-separated list
/// rebuilt on each read.
/// </summary>
public class CaptainSkill : CCTableEnity {

	[CCTableCol]
	public int type;
	[CCTableCol]
	public int resId;
	[CCTableCol]
	public string memo;
	[CCTableCol]
	public AttributeType attributeType;
	[CCTableCol]
	public float header;
	[CCTableCol]
	public float shootStrength;
	[CCTableCol]
	public float shoot;
	[CCTableCol]
	public float passBall;
	[CCTableCol]
	public float dribbling;
	[CCTableCol]
	public float spot;
	[CCTableCol]
	public float compete;
	[CCTableCol]
	public float tackle;
	[CCTableCol]
	public float catchSaves;
	[CCTableCol]
	public float kickOff;
	[CCTableCol]
	public float speed;
	[CCTableCol]
	public float energy;
	[CCTableCol]
	public string buffId;
	[CCTableCol]
	public string name;

	[CCIgnore]
	private int[] buffIds_;


	[CCIgnore]
	private int buffIdOneEffect_ = -99;
	[CCIgnore]
	public int buffIdOneEffect {
		get {
			// -99 means not yet parsed, so an empty buffId returns -99. A buffId containing commas
			// makes int.Parse throw.
			if (buffId != "" && buffIdOneEffect_ == -99) {
				buffIdOneEffect_ = int.Parse(buffId);
			}
			return buffIdOneEffect_;
		}
	}

	[CCIgnore]
	public int[] buffIds {
		get {
			if (buffId != "") {
				string[] s = buffId.Split(',');
				// Only one trailing empty part is dropped, so both "4,7," and "4,7" give [4, 7].
				// With an empty buffId, the previously built array, or null, is returned.
				int l = s.Length - 1;
				if (s[l] != "") {
					l = s.Length;
				}
				buffIds_ = new int[l];
				for (int i = 0; i < l; i++) {
					buffIds_[i] = int.Parse(s[i]);
				}
			}
			return buffIds_;
		}
	}
}
