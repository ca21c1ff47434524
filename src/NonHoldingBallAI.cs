/// <summary>
/// Attack AI base that clears againstHolding and raises level by one.
/// </summary>
public abstract class NonHoldingBallAI : AttackAI {
    public NonHoldingBallAI() {
        this.againstHolding = false;
        this.level++;
    }
}
