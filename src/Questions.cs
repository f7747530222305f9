/*
 * Keeps a list of question prefab names and instantiates one of them at random from Resources,
 * using the given path prefix plus the chosen name.
 */
using UnityEngine;
using System.Collections;

public class Questions : MonoBehaviour {

	public ArrayList questions;


	void Awake() {
		questions = new ArrayList();
		questions.Add( "32");
		questions.Add( "43");
		questions.Add( "44");
		questions.Add( "54");
		questions.Add( "62");
	}
	void Start () {
	
	}

	void Update () {
	}

	public GameObject GetRandomQuestion( string fromWhere ) {
		// Range with int bounds excludes the max, so each of the five names is equally likely.
		return Instantiate(Resources.Load( fromWhere + questions[ Random.Range( 0, questions.Count ) ] ) ) as GameObject;
	}
}
