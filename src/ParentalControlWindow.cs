/*
 * Runs a parental-gate popup. Show activates the window, fades the panel in with iTween, spawns a
 * random question prefab under the panel, and places three answer prefabs beside it, one flagged
 * as correct. The answer pool is rebuilt from ten button names on each Show and shrinks as answers
 * are placed, so the three answers always use different names. ExitParentalControl fades the panel
 * out; when the fade completes, OnExitCompleted passes the unlock flag to ParentalControlManager,
 * destroys everything spawned and deactivates the window. The isShown and exiting flags keep a
 * second Show or exit from starting while one is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParentalControlWindow : MonoBehaviour {

	public string ParentalPrefabsLocation;

	/// <summary>
	/// Pool of prefab name suffixes for answers; entries are removed as they are placed and the
	/// whole list is cleared on exit.
	/// </summary>
	ArrayList answers;

	List<GameObject> curAnswers;

	Questions questions;

	Transform panel;

	GameObject eyes;

	GameObject curQuestion;

	/// <summary>
	/// Result handed to ParentalControlManager.Unlock on exit; set false on every Show and again
	/// after it is reported.
	/// </summary>
	bool unlock;
	bool isShown;
	bool exiting;
	void Awake() {

		isShown = false;
		exiting = false;

		curQuestion = null;

		curAnswers = new List<GameObject>();
	}

	public void Show() {

		// Skipped while already shown or still fading out, so no second question is spawned over
		// the first.
		if ( isShown || exiting ) {
			return;
		}

		gameObject.SetActive( true );

		unlock = false;

		eyes = GameObject.Find("eyes");

		panel = GameObject.Find("Panel").transform;

		questions = gameObject.GetComponentInChildren<Questions >();

		BuildAnswers();

		// Eyes start hidden and the panel transparent; ChangeParentAlpha turns the eyes on once
		// alpha passes 0.5 during the fade-in.
		eyes.GetComponent<Renderer>().enabled = false;
		panel.GetComponent<CanvasGroup>().alpha = 0;

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,"time",0.2f, "onupdate", "ChangeParentAlpha"));


		// The question's answer field is a 1-based index into answers, so 1 means "Button1".
		curQuestion = questions.GetRandomQuestion( ParentalPrefabsLocation );

		curQuestion.transform.SetParent( panel, false );

		LoadAnswers( curQuestion.GetComponent<Question>().answer );

		isShown = true;
	}


	void BuildAnswers() {

		answers = new ArrayList();

		answers.Add("Button1");
		answers.Add("Button2");
		answers.Add("Button3");
		answers.Add("Button4");
		answers.Add("Button5");
		answers.Add("Button6");
		answers.Add("Button7");
		answers.Add("Button8");
		answers.Add("Button9");
		answers.Add("Button10");

	}

	/// <summary>
	/// Fills slots 1 to 3: a coin flip sends the correct answer to slot 1 or 3, a random distractor
	/// takes the other end slot, and a second distractor always takes slot 2. Example:
	/// correctAnswer 5 becomes index 4 ("Button5"), and removing it leaves nine names. Each
	/// distractor is also removed after use, so no name appears twice.
	/// </summary>
	void LoadAnswers( int correctAnswer ) {

		// Converts to a 0-based index; the value must be 1 to 10 because answers holds ten names.
		correctAnswer--;

		int tempRandom;

		GameObject tempAnswer;

		// Range with int bounds excludes the max, so this yields 0 or 1 with even odds.
		bool coinFlip = UnityEngine.Random.Range(0, 2) == 0;
		if( coinFlip ) {
			tempAnswer = Instantiate( Resources.Load( ParentalPrefabsLocation + answers[ correctAnswer ] ), getAnswerVector(1), Quaternion.identity ) as GameObject;
			tempAnswer.GetComponent<Number>().setAsCorrectAnswer();
			tempAnswer.transform.SetParent( panel, false );
			tempAnswer.transform.localScale = new Vector3 (0.8f, 0.8f);
			curAnswers.Add( tempAnswer );

			answers.RemoveAt( correctAnswer );

			tempRandom = UnityEngine.Random.Range( 0, answers.Count );
			tempAnswer = Instantiate( Resources.Load( ParentalPrefabsLocation + answers[ tempRandom ] ), getAnswerVector(3), Quaternion.identity ) as GameObject;
			tempAnswer.transform.SetParent( panel, false );
			tempAnswer.transform.localScale = new Vector3 (0.8f, 0.8f);
			curAnswers.Add( tempAnswer );
			answers.RemoveAt( tempRandom );
		} else {
			tempAnswer = Instantiate( Resources.Load( ParentalPrefabsLocation + answers[ correctAnswer ] ), getAnswerVector(3), Quaternion.identity ) as GameObject;
			tempAnswer.GetComponent<Number>().setAsCorrectAnswer();
			tempAnswer.transform.SetParent( panel, false );
			tempAnswer.transform.localScale = new Vector3 (0.8f, 0.8f);
			curAnswers.Add( tempAnswer );

			answers.RemoveAt( correctAnswer );

			tempRandom = UnityEngine.Random.Range( 0, answers.Count );
			tempAnswer = Instantiate( Resources.Load( ParentalPrefabsLocation + answers[ tempRandom ] ), getAnswerVector(1), Quaternion.identity ) as GameObject;
			tempAnswer.transform.SetParent( panel, false );
			tempAnswer.transform.localScale = new Vector3 (0.8f, 0.8f);
			curAnswers.Add( tempAnswer );
			answers.RemoveAt( tempRandom );
		}

		tempRandom = UnityEngine.Random.Range( 0, answers.Count );
		tempAnswer = Instantiate( Resources.Load( ParentalPrefabsLocation + answers[ tempRandom ] ), getAnswerVector(2), Quaternion.identity ) as GameObject;
		curAnswers.Add( tempAnswer );
		tempAnswer.transform.SetParent( panel, false );
		tempAnswer.transform.localScale = new Vector3 (0.8f, 0.8f);
	}

	/// <summary>
	/// x = -76 + 70 * (place - 1): place 1 gives -76, 2 gives -6, 3 gives 64; y is fixed at -60.
	/// Because answers are then parented with worldPositionStays false, these values end up as
	/// local offsets inside the panel.
	/// </summary>
	public Vector3 getAnswerVector( int place ) {
		return new Vector3( -76 + 70 * ( place - 1 ), -60f, 0f );
	}

	void Update () {
	}

	/// <summary>
	/// iTween onupdate target for the fade-in; it receives values going from 0 to 1.
	/// </summary>
	void ChangeParentAlpha(float tempFloat){
		panel.GetComponent<CanvasGroup>().alpha = tempFloat;
		if (tempFloat > 0.5f) {
			eyes.GetComponent<Renderer>().enabled = true;
		}
	}

	public void CancelParentalControl()
	{
		ExitParentalControl( false );
	}

	public void ExitParentalControl( bool unlock ) {

		// Only the first call starts the fade and stores its unlock value; calls made during the
		// fade are ignored, so the first decision wins.
		if( ! exiting ) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,"time",0.2f, "onupdate", "FadeOutParentAlpha", "oncomplete", "OnExitCompleted" ));
			this.unlock = unlock;
			exiting = true;
		}
	}

	public void FadeOutParentAlpha(float tempFloat){
		panel.GetComponent<CanvasGroup>().alpha = tempFloat;
		if (tempFloat < 0.5f) {
			eyes.GetComponent<Renderer>().enabled = false;
		}
	}

	/// <summary>
	/// Reports the result first, then tears down. exiting is cleared only after deactivation, so
	/// Show can run again once cleanup starts.
	/// </summary>
	void OnExitCompleted() {

		ParentalControlManager.instance.Unlock( unlock );
		unlock = false;

		answers.Clear();

		isShown = false;
		gameObject.SetActive( false );
		exiting = false;

		foreach( GameObject ans in curAnswers ) {
			Destroy( ans );
		}
		curAnswers.Clear();

		if( curQuestion != null ) {
			Destroy( curQuestion );
			curQuestion = null;
		}
	}
}
