/*
 * Switches between two panels so that exactly one of them is visible, and opens on the live-ops
 * panel when the component starts.
 */
using UnityEngine;

using DG.Tweening;

public class LiveOpsManager : MonoBehaviour
{
    public GameObject FishTarget;
    public GameObject LiveOps;

    /// <summary>
    /// Showing the live-ops panel at start means it is the default view before either button is
    /// pressed.
    /// </summary>
    private void Start()
    {
        LiveOpsButtonPressed();
    }

    public void FishButtonPressed()
    {
        UnActiveAllWindows();
        FishTarget.SetActive(true);
    }

    public void LiveOpsButtonPressed()
    {
        UnActiveAllWindows();
        LiveOps.SetActive(true);
    }

    /// <summary>
    /// Hides both panels so each button handler can then show just its own panel.
    /// </summary>
    void UnActiveAllWindows()
    {
        FishTarget.SetActive(false);
        LiveOps.SetActive(false);
    }
}
