namespace RC
{
    /// <summary>
    /// Ordered sequences wait their turn in DialogCanvas's queue; Override sequences play at once
    /// and never hold the queue.
    /// </summary>
    public enum DialogBehaviour
    {
        Ordered,
        Override
    }
}
