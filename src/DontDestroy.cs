/*
 * Marks its object on Awake to survive scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad (gameObject);	
	}



}
