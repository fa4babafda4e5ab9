using System.Collections.Generic;
using RC;

/// <summary>
/// A dialog sequence of the strings file. StringManager makes a new one for each request, so a
/// change of AnyBehaviour stays on that copy.
/// </summary>
public class DialogSequence
{
    public string SequenceId { get; private set; }

    public List<Dialog> Dialogs { get; private set; }

    public DialogBehaviour AnyBehaviour { get; set; }

    public DialogSequence(string sequenceId, List<Dialog> dialogs)
    {
        SequenceId = sequenceId;
        Dialogs = dialogs;
        AnyBehaviour = DialogBehaviour.Ordered;
    }
}
