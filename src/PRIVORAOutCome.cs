/// <summary>
/// Where an item drops: a career stage (normal or elite), or a plain text in memo.
/// </summary>
public class PRIVORAOutCome : PRIVORATableEnity
{
    public PRIVORAOutCome() : base() { }

    [PRIVORATableCol]
    public PRIVORAOutComeType levelType;

    [PRIVORATableCol]
    public int careerSmallId;

    [PRIVORATableCol]
    public string memo;

    private PRIVORACareerSmall careerSmall_;

    /// <summary>
    /// The stage the item drops in; null when careerSmallId is 0.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACareerSmall careerSmall
    {
        get
        {
            if (careerSmallId <= 0)
            {
                return null;
            }
            if (careerSmall_ == null || careerSmall_.id != careerSmallId)
            {
                careerSmall_ = PRIVORAEntityFactory.create<PRIVORACareerSmall>(careerSmallId);
            }
            return careerSmall_;
        }
    }
}
