/*
 * Replays the spark particle effect whenever this trigger is entered while the jet is flying.
 */
using UnityEngine;

public class PlayerSparks : MonoBehaviour {

    public ParticleSystem _Sparks;

    void OnTriggerEnter(Collider other)
    {
        if (GameVariable._eJetState == eJetState.JET_STATE_FLYING)
        {
            // Stopping before Play restarts the burst even if it is still playing.
            _Sparks.Stop();
            _Sparks.Play();
        }
    }
}
