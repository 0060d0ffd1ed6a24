/*
 * Keeps this GameObject alive when a new scene loads.
 */
using UnityEngine;

public class DontDestroyAtLoad : MonoBehaviour {

	
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
