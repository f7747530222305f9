/*
 * Sorts machine objects into two lists by their isAnimal flag: animals go right, everything else
 * left. The getters hand out the live lists, so changes callers make show up in the set.
 */
using System.Collections.Generic;
using UnityEngine;


public class SingleSet
{

	private int setNumIndex;
	private string setName;
	private List<MachineObjects> leftColumn;
	private List<MachineObjects> rightColumn;


	public SingleSet()
	{
		leftColumn = new List<MachineObjects>();
		rightColumn = new List<MachineObjects>();
	}

	public void AddObject(MachineObjects obj)
	{
		if(obj.isAnimal){

			rightColumn.Add(obj);
		}
		else{
			leftColumn.Add(obj);

		}
	}

	public List<MachineObjects> GetRightCol(){

		return rightColumn;
	}

	public List<MachineObjects> GetLeftCol(){
		return leftColumn;
	}

}
