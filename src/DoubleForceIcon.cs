/*
 * Shows its mesh only while power-up 2 is active. The renderer starts hidden, and the activate and
 * deactivate power-up events toggle it; both are subscribed only while the component is enabled.
 */
using UnityEngine;

public class DoubleForceIcon : MonoBehaviour
{
    private MeshRenderer _r;

    private void Awake()
    {
        _r = GetComponent<MeshRenderer>();
        // Stays hidden until an activate event with id 2 arrives.
        _r.enabled = false;
    }

    void OnEnable()
    {
        EventManager.onActivatePowerUpEvent += HandleonActivatePowerUpEvent;
        EventManager.onDeactivatePowerUpEvent += HandleonDeactivatePowerUpEvent;
    }

    void OnDisable()
    {
        EventManager.onActivatePowerUpEvent -= HandleonActivatePowerUpEvent;
        EventManager.onDeactivatePowerUpEvent -= HandleonDeactivatePowerUpEvent;
    }

    void HandleonDeactivatePowerUpEvent(int id)
    {
        if (id == 2)
        {
            _r.enabled = false;
        }
       
    }

    void HandleonActivatePowerUpEvent(int id)
    {
        if (id == 2)
        {
            _r.enabled = true;
        }
    }

}
