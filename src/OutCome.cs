/// <summary>
/// Where an item drops: a career stage (normal or elite), or a plain text in memo.
/// </summary>
public class OutCome : CCTableEnity
{
    public OutCome() : base() { }

    [CCTableCol]
    public OutComeType levelType;

    [CCTableCol]
    public int careerSmallId;

    [CCTableCol]
    public string memo;

    private CareerSmall careerSmall_;

    /// <summary>
    /// The stage the item drops in; null for a text outcome (careerSmallId 0).
    /// </summary>
    [CCIgnore]
    public CareerSmall careerSmall
    {
        get
        {
            if (careerSmallId <= 0)
            {
                return null;
            }
            if (careerSmall_ == null || careerSmall_.id != careerSmallId)
            {
                careerSmall_ = CCEntityFactory.create<CareerSmall>(careerSmallId);
            }
            return careerSmall_;
        }
    }
}
