/// <summary>
/// One entry of a point of promotion's cross-promotion queue, holding the POP name, a
/// cross-promotion id and the entry's position in that queue.
/// </summary>
public class CrossPromotionQueueElement
{
    public string   POPName { get; set; }
    public int      CrossPromotionId { get; set; }
    public int      LocationInQueue { get; set; }

    #region Life cycle
		
    public CrossPromotionQueueElement ()
    {
    }

    public override string ToString ()
    {
        return string.Format ("[CrossPromotionQueueElement: POPName={0}, CrossPromotionId={1}, LocationInQueue={2}]", POPName, CrossPromotionId, LocationInQueue);
    }
    #endregion

}
