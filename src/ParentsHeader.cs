/*
 * Holds the parents-zone header buttons and switches their 2D colliders on or off together, so
 * every button in buttonsArr becomes touchable or inert at once. In scenes other than "Machine",
 * Start also shifts two child buttons sideways.
 */
using UnityEngine;

public class ParentsHeader : MonoBehaviour
{
	public GameObject[] buttonsArr;

	// Use this for initialization
	void Start ()
	{
		// Outside the "Machine" scene, Settings and Facebook move to x 3.9 and 3.1.
		if(GameManager.instance.GetMachineScene() != "Machine"){
			// Only x changes; each child keeps its current local y and z.
			transform.FindChild("ParentsHeader_Settings").localPosition = new Vector3(3.9f, transform.FindChild("ParentsHeader_Settings").localPosition.y, transform.FindChild("ParentsHeader_Settings").localPosition.z);
			transform.FindChild("ParentsHeader_Facebook").localPosition = new Vector3(3.1f, transform.FindChild("ParentsHeader_Facebook").localPosition.y, transform.FindChild("ParentsHeader_Facebook").localPosition.z);
		}
	}
	
	public void EnableParentsHeader(){
		foreach( GameObject but in buttonsArr ){
			but.GetComponent<Collider2D>().enabled = true;
		}
	}
	
	public void DisableParentsHeader(){
		foreach( GameObject but in buttonsArr ){
			but.GetComponent<Collider2D>().enabled = false;
		}
	}
}
