/// <summary>
/// Tells listeners which modal message closed; ModalMsgMenu.Deactivate raises it.
/// </summary>
public class ModalMsgClosedEventArgs
{
    public ModalMsgClosedEventArgs(ModalMsgId id)
    {
        Id = id;
    }

    public ModalMsgId Id { get; }
}
