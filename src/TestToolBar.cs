/*
 * Holds a toolbar index and three label strings; no behaviour.
 */
using UnityEngine;

public class TestToolBar : MonoBehaviour {
	
	public int toolbarInt= 0;
	public string[] toolbarStrings = {"Toolbar1", "Toolbar2","Toolbar3"};
	
}
