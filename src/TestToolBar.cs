/*
 * Holds a toolbar index and three labels, with no behaviour.
 */
using UnityEngine;


public class TestToolBar : MonoBehaviour {

	public int toolbarInt;
	
	public string[] toolbarStrings = new string[] {"Toolbar1", "Toolbar2", "Toolbar3"};	

}
