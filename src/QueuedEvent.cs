using System.Collections;

/// <summary>
/// One entry of ErrorReporter's queue: the routine that is run, inside a block, before the next
/// entry starts.
/// </summary>
public class QueuedEvent
{
    public IEnumerator wait;
}
