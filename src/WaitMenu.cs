/*
 * A waiting message tagged with an id. It listens for wait events and closes only on a disable
 * event carrying its own id. That event can first replace the message and can close it immediately
 * or after a delay.
 */
using System.Collections;
using UnityEngine;
using Photon;
using Crystal;

public class WaitMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private LocText LocMsg;
#pragma warning restore 0649

    public string Id { get; private set; }

    private void OnEnable()
    {
        EventManager.OnWait += OnWait;
    }

    private void OnDisable()
    {
        EventManager.OnWait -= OnWait;
    }

    private void Deactivate()
    {
        Destroy(this.gameObject);
    }

    private IEnumerator DeactivateAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        Deactivate();
    }

    public void Set(string id, string locKey)
    {
        Id = id;
        // A null key keeps whatever text the message already has.
        if (locKey != null)
        {
            LocMsg.SetKey(locKey);
        }
    }

    private void OnWait(WaitEventArgs e)
    {
        // Enable events and events for other ids are ignored. A delay of zero or less closes the
        // menu at once.
        if (!e.Enable && e.Id == Id)
        {
            if (e.LocKey != null)
            {
                LocMsg.SetKey(e.LocKey);
            }
            if (e.DeactivateDelay > 0.0f)
            {
                StartCoroutine(DeactivateAfter(e.DeactivateDelay));
            }
            else
            {
                Deactivate();
            }
        }
    }
}
