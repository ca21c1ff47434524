/*
 * Holds a serializable float range read as a table row, with a membership test, clamping and Unity
 * random draws inside it.
 */
using UnityEngine;

[System.Serializable]
public class RangeData : CCTableEnity
{
    [CCTableCol]
    public float min;
    [CCTableCol]
    public float max;

    public RangeData() { }
    public RangeData(float amin, float amax) {
        this.min = amin;
        this.max = amax;
    }
    /// <summary>
    /// v>min 并且 v <= max
    /// </summary>
    public bool isInRang(float v)
    {
        return v > min && v <= max;
    }

    public float requestRandomValue()
    {
		            
        return Random.Range(this.min, this.max);
    }

    public float requestRandomValue(float amax)
    {            
        // The upper bound is the smaller of max and amax, so with min 1, max 10 and amax 4 the
        // draw falls between 1 and 4.
        return Random.Range(this.min, Mathf.Min(this.max, amax));
    }

    public float clamp(float v)
    {
        return Mathf.Clamp(v, this.min, this.max);
    }

    public override string ToString()
    {
        return string.Format("[RangeData: min={0}, max={1}]", min, max);
    }

    //扩展用，屏蔽 值类型ToString的覆盖问题
    public string tts() {
        return base.ToString();
    }
}
