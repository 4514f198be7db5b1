using UnityEngine;

[System.Serializable]
public class JSHighlightingController : MonoBehaviour {

	protected HighlightableObject ho;
	
	public JSHighlightingController()
	{
	}

	//Initialize some variables
	public void Awake () 
	{
		// Every Awake adds a fresh HighlightableObject to this GameObject.
		ho = (HighlightableObject)gameObject.AddComponent(typeof(HighlightableObject));
	}
	
	// Update is called once per frame
	public void Update () 
	{
		//press Tab to switch constant highlight on and off
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			// Tab wins over Q when both are pressed in one frame.
			ho.ConstantSwitch();
		}
		//press Q to switch constant highlight on and off with instant transition between its states
		else if(Input.GetKeyDown(KeyCode.Q))
		{
			ho.ConstantSwitchImmediate();
		}
		//press Z to switch off all highlights programmatically
		if(Input.GetKeyDown(KeyCode.Z))
		{
			// Checked separately, so Z still turns highlights off after a Tab or Q switch in the
			// same frame.
			ho.Off();
		}
	}
public void Main(){}
}
