/*
 * Start is empty; the private Show method opens SettingsDialog.
 */
using UnityEngine;

public class ShowSettings : MonoBehaviour {

	void Start () {
	
	}
	
	void Show(){
		SettingsDialog.Show();
	}
}
