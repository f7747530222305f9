/*
 * Holds a wait time, a delegate and its argument array, all set once in the constructor and
 * exposed only through read-only properties.
 */
using UnityEngine;

public class SingleProcess {
	
	private float _waitTime;
	private System.Delegate _func;
	private object[] _args;
	
	public SingleProcess(float waitTime_, System.Delegate func_, object[] args_ )
	{
		_waitTime = waitTime_;
		_func = func_;                   
		_args = args_;   
	}
	
	public float waitTime
	{
		get{return _waitTime;}
	}
	
	public System.Delegate func
	{
		get{return _func;}
	}
	
	public object[] args
	{
		get{return _args;}
	}
}
