/// <summary>
/// Ids for modal messages; None is the value used when unset.
/// </summary>
public enum ModalMsgId
{
    None,
    WhatsNew
}
