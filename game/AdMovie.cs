/*
 * In test mode it removes itself. Otherwise a hit sends GetShowOffers to a plugin object found by
 * name.
 */
using UnityEngine;

public class AdMovie : MonoBehaviour
{
	void Start()
	{
		if( G.isTestMode ){
			Destroy( gameObject );
		}
	}

	void HitRoutine ()
	{
		GameObject.Find( "TapjoyPluginPrefab" ).SendMessage( "GetShowOffers" );
	}

}
