/// <summary>
/// Describes a modal message: Localised tells whether Title and Body are string keys or ready text,
/// and Id defaults to None.
/// </summary>
public class ModalMsgEventArgs
{
    public ModalMsgEventArgs(bool localised, string title, string body, ModalMsgId id = ModalMsgId.None)
    {
        Localised = localised;
        Title = title;
        Body = body;
        Id = id;
    }

    public bool Localised { get; }
    public string Title { get; }
    public string Body { get; }
    public ModalMsgId Id { get; }
}
