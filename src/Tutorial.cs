/*
 * Keeps three tutorial objects that start hidden and are shown or hidden only through its public
 * setters, called by other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	private Machine machineScript;
	public GameObject tutorialSheep;
	public GameObject tutorialBulb;
    public GameObject tutorialHandle;
	private bool isTutorialActive;

	// Use this for initialization
	void Start ()
	{
		// Uses the first Machine found in the scene, or null if none exists.
		machineScript = FindObjectOfType<Machine>();
		tutorialBulb.SetActive(false);
		tutorialSheep.SetActive(false);
        tutorialHandle.SetActive(false);
        isTutorialActive = true;
	}

	void Update ()
	{
    }

    public void SetActiveTutorialHandle(bool active)
    {
        tutorialHandle.SetActive(active);
    }

    public void SetActiveTutorialBulb(bool active)
	{
		tutorialBulb.SetActive(active);
	}

	public void SetActiveTutorialSheep(bool active)
	{
		tutorialSheep.SetActive(active);
	}
}
