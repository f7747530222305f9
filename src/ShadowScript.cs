/*
 * Keeps a creature's shadow under it horizontally, and shrinks and fades the shadow as the
 * creature rises, applying the new alpha through a baked GAF clip. Start reads the current
 * animal-and-instrument creature's out size from GameParameters and scales it by GameManager's
 * percentage; that gives the shadow's size when the creature is right on it.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour
{
	
	
	private const float MAX_DISTANCE_FROM_SHADOW = 3f;
	private const float MIN_ALPHA_VALUE = 0.5f;
	private const float MIN_SCALE_SIZE = 0.5f;
	
	private Machine machineScript;

	private float scaleRange;
	private float alphaRange;
	
	private float creatureSize;

	private GAF.Core.GAFBakedMovieClip shadowGafComponent;
	// Use this for initialization
	void Start ()
	{
		machineScript = FindObjectOfType<Machine> ();
		

		
		creatureSize = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureOutSize;
		creatureSize = creatureSize * GameManager.instance.GetPercentageScalingCreaturesOut();
		
		// Chosen so that distance 0 gives exactly creatureSize and distance 3 gives
		// MIN_SCALE_SIZE.
		scaleRange = creatureSize - MIN_SCALE_SIZE;
		alphaRange = MIN_ALPHA_VALUE;

		shadowGafComponent = gameObject.GetComponent<GAF.Core.GAFBakedMovieClip>();
	}
	
	public void UpdateTheShadow (Vector3 creaturPos, bool isUpAnim = false)
	{
		// Update The position
		transform.position = new Vector3(creaturPos.x, transform.position.y, transform.position.z );
		
		//update the size and alpha
		float distance = Vector2.Distance(creaturPos, transform.position);
		
		// After x is copied, the distance is just the vertical gap, since Vector2 drops z. At 3 or
		// more, the shadow becomes fully transparent and keeps its last scale.
		if( distance < MAX_DISTANCE_FROM_SHADOW )
		{
			// Example: creatureSize 1.5 and distance 1.5 give ratio 0.5, size 0.5 + 1.0 * 0.5 =
			// 1.0, and alpha 0.5 + 0.5 * 0.5 = 0.75.
			float distanceRatio = (1.0f - (distance / MAX_DISTANCE_FROM_SHADOW));
			
			float newSize = MIN_SCALE_SIZE + scaleRange * distanceRatio;
			float newAlpha = MIN_ALPHA_VALUE + alphaRange * distanceRatio;
			
			transform.localScale = new Vector3(newSize, newSize, 1); 
			shadowGafComponent.settings.animationColorMultiplier = new Color(1f, 1f, 1f, newAlpha );
			shadowGafComponent.reload();
		}
		else{
			shadowGafComponent.settings.animationColorMultiplier = new Color(1f, 1f, 1f, 0f );
			shadowGafComponent.reload();
		}
		
	}

	/*
	 *  Using the GAF baked clip component to update the clip 
	 * */
	public void UpdateGafClip(string clipName, GAFInternal.Core.GAFWrapMode mode )
	{
		// Does nothing when the GAF component is missing.
		if( shadowGafComponent )
		{
			shadowGafComponent.setAnimationWrapMode( mode );
			shadowGafComponent.setSequence( clipName, true );
		}
	}
}
