/*
 * When triggered, looks up a dialog sequence by its configured id and queues it on the dialog
 * canvas. Nothing happens when there is no canvas or the id yields no sequence.
 */
using UnityEngine;

public class DialogInteractable : LevelInteractable
{
    [SerializeField]
    string _dialogSequenceId;

    protected override void TriggerUniversal(Vector3 triggerPosition)
    {
        base.TriggerUniversal(triggerPosition);
        
        if (DialogCanvas.Instance)
        {
            DialogSequence sequence = Singleton<StringManager>.Instance.GetDialogSequence(_dialogSequenceId);

            if (sequence != null)
            {
                DialogCanvas.Instance.QueueSequence(sequence, null, null);
            }
        }
    }

    void Start()
    {
    }
}
