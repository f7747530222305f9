using UnityEngine;

public class Number : MonoBehaviour
{
	public int numValue;
    private bool isCorrect;

	// Use this for initialization
    void Awake ()
    {
        isCorrect = false;
    }

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void setAsCorrectAnswer ()
    {
        isCorrect = true;
    }

	public void Pressed ()
	{
        // Only the number marked with setAsCorrectAnswer passes. Any other press exits with
        // failure.
        GameObject.Find ("PCWindow").GetComponent<ParentalControlWindow> ().ExitParentalControl (isCorrect);
	}
}
