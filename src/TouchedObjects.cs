/*
 * Base for objects that follow a touch: TouchCall moves the object and StopTouchCall ends the
 * touch, both gated by one static Machine shared by all instances. With no machine set they always
 * act; otherwise they act unless the machine is in PROCESS_MODE_NO_TOUCH and isYesTouch is false.
 */
using UnityEngine;
using UnityThreading;

[RequireComponent(typeof(Collider2D))]
public class TouchedObjects : MonoBehaviour {
	protected	bool		isTouch;
	protected static Machine machineScript;
	protected bool isYesTouch;

	public void TouchCall(Vector3 newPos)
	{
		if(!machineScript)
		{
			ContinousTouch(newPos);
		}
        else if(machineScript.currMachineStates != Machine.MachineStates.PROCESS_MODE_NO_TOUCH || isYesTouch)
        {
			ContinousTouch(newPos);
		}
	}

	public virtual void StopTouchCall()
	{
		if(!machineScript)
		{
			TouchStopped();
		}
        else if(machineScript.currMachineStates != Machine.MachineStates.PROCESS_MODE_NO_TOUCH || isYesTouch )
        {
			TouchStopped();
		}
	}

	protected virtual void ContinousTouch(Vector3 newPos)
	{
		transform.position = newPos;

		isTouch = true;
	}

	protected virtual void TouchStopped()
	{
		isTouch = false;
	}
	
	/// <summary>
	/// Sets the machine for every instance, since the field is static.
	/// </summary>
	public static void SetMachineScript(Machine tempMachine){
		machineScript = tempMachine;
	}
}
