using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.UI;
/// <summary>
/// Caches no Transform yet; Start and Update have empty bodies.
/// </summary>
public class Test : MonoBehaviour {

	private Transform m_Tran;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
