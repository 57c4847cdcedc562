/*
 * A bell piece that shows hover text, and when used sends a routed RPC with its ZDO id to
 * everybody, at most once per six seconds per client. RingBell runs on each receiver: it fires the
 * animator trigger and plays the child AudioSource with the configured radii.
 */
using BellNS;
using UnityEngine;
using UnityEngine.Serialization;

public class Bell : MonoBehaviour, Hoverable, Interactable
{
    private ZNetView m_nview;

    /// <summary>
    /// This is real time since startup and starts at 0, so it stays local to this instance on this
    /// client.
    /// </summary>
    private float lastrung;
    
    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
		if(m_nview != null)
			m_nview.GetZDO();
    }

    public void RingBell()
    {
        if (!m_nview.IsValid())
        {
            return;
        }

        GetComponent<Animator>().SetTrigger("ring");
        AudioSource audioSource= GetComponentInChildren<AudioSource>();
        audioSource.minDistance = BellMain.BellMinRadiusConfig.Value;
        audioSource.maxDistance = BellMain.BellMaxRadiusConfig.Value;
        audioSource.Play();
    }
    public string GetHoverName()
    {
        return "$piece_bell";
    }

    public string GetHoverText()
    {
        return Localization.instance.Localize("$piece_bell\n[<color=yellow><b>$KEY_Use</b></color>] $bell_ring");
    }

    public bool Interact(Humanoid user, bool hold, bool alt)
    {
        // The result is ignored, so using the bell always reports success.
        Interact();
        return true;
    }

    public bool Interact()
    {
        if (!m_nview.IsValid())
        {
            return false;
        }

        // The cooldown is local: other clients' presses are not held back by it.
        if (Time.realtimeSinceStartup - lastrung > 6f)
        {
            lastrung = Time.realtimeSinceStartup;
            ZRoutedRpc.instance.InvokeRoutedRPC(ZNetView.Everybody,"Christianity_Bell",
                m_nview.GetZDO().m_uid);
            return true;
        }
        return false;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return true;
    }
}
