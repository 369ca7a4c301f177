using UnityEngine;

/// <summary>
/// Base for scripts that set themselves up once in Awake and then react to every OnDataReady
/// notification.
/// </summary>
public class OnDataReadySubscriber : MonoBehaviour {

    private bool _initialized = false;


    private void Awake() {

        // The observer is added before setup, so any OnDataReady delivered before setup finishes
        // is dropped by the guard in OnDataReady.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");

        InitializeSelf();

    }

    private void InitializeSelf() {

        // DoAwake runs at most once per component, even if this is called again.
        if ( !_initialized ) {
            DoAwake();
            _initialized = true;
        }
    }

    // We may receive this event multiple times in a session, 
    // e.g. switch from main menu to slots.
    private void OnDataReady() {

        if ( !_initialized ) {
            return;
        }

        DoOnDataReady();

    }

    protected virtual void DoAwake() {
    }

    protected virtual void DoOnDataReady() {
    }
}
