using Crystal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with a title and a body, given as string keys or as ready text; closing it raises
/// ModalMsgClosed with its id.
/// </summary>
public class ModalMsgMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private LocText LocTitle;
    [SerializeField] private LocText LocBody;
    [SerializeField] private Text TxtTitle;
    [SerializeField] private Text TxtBody;
#pragma warning restore 0649

    private ModalMsgId Id = ModalMsgId.None;

    public void SetId(ModalMsgId id)
    {
        Id = id;
    }

    public void SetKeys(string title, string body)
    {
        LocTitle.SetKey(title);
        LocBody.SetKey(body);
    }

    public void SetText(string title, string body)
    {
        TxtTitle.text = title;
        TxtBody.text = body;
    }

    public void Deactivate()
    {
        EventManager.FireModalMsgClosed(new ModalMsgClosedEventArgs(Id));
        Destroy(gameObject);
    }
}
