/*
 * Marks a pickup as collected when the player touches its trigger. It plays the pickup's sound and
 * hands its type to the shared CollectionHandler for scoring and UI. It then turns off glow and
 * particles and flags its pool object as consumed. The handler is looked up once, by object name,
 * in Awake.
 */
using UnityEngine;

public class Collection : MonoBehaviour {

    public eCollectionType _eCollectionType;
    CollectionHandler mCollectionHandler;
    public GameObject _Glow, _ParticleSystem;

    void Awake() {
        mCollectionHandler = GameObject.Find("CollectionHandler").GetComponent<CollectionHandler>();
    }
    
    void Start (){}

    /// <summary>
    /// Only a collider whose GameObject is named exactly "Player" counts. The type must be written
    /// to the handler before CollectionCollected runs, because the handler reads it from that
    /// field.
    /// </summary>
    void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.name == "Player" ){
        PlaySound();
        mCollectionHandler._eCollectionType = _eCollectionType;
        mCollectionHandler.CollectionCollected();

        if(_Glow != null)
            _Glow.GetComponent<GlowAnimation>().MakeActive(false);
        
        if(_ParticleSystem != null)
            Destroy(_ParticleSystem.gameObject);

        GetComponent<CPoolObject>().State = ePoolObjectState.Consumed;
        }
    }

    void PlaySound() {
        switch(_eCollectionType){
        case eCollectionType.COLLECTION_COIN:
            CEffectsPlayer.Instance.Play(Common.SFX_Coin_PowerUp);
            break;
        case eCollectionType.COLLECTION_FUEL:
            CEffectsPlayer.Instance.Play(Common.SFX_Fuel_PowerUp);
            break;
        case eCollectionType.COLLECTION_COIN_MULTIPLIER:
            CEffectsPlayer.Instance.Play(Common.SFX_Fuel_PowerUp);
            break;
        }
    }

	void Destroy() {
		if(mCollectionHandler != null) 
			mCollectionHandler = null;
	}
}
