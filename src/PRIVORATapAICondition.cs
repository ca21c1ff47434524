using UnityEngine;

/// <summary>
/// Marker base for tap conditions; it adds nothing to PRIVORABallerAICondition.
/// </summary>
public abstract class PRIVORATapAICondition : PRIVORABallerAICondition {
	
	
}
