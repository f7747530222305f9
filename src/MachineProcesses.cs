/*
 * An ordered list of (wait time, action) pairs that a caller reads back one at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MachineProcesses
{
    List<KeyValuePair<float, Action>>       processesList;
    int                                     currFuncIndex;
    int                                     _numOfFuncs;
    
    public MachineProcesses ()
    {
        processesList = new List<KeyValuePair<float, Action>>();
        currFuncIndex = -1;
        _numOfFuncs = 0;
    }

    public int numOfFuncs
    {
        get { return _numOfFuncs; }
    }

    public void AddAFunc (float waitTime, Action func)
    {
        processesList.Add(new KeyValuePair<float, Action>(waitTime, func));
        _numOfFuncs++;
    }

    public KeyValuePair<float, Action> GetNextFunc ()
    {
        currFuncIndex++;
        
        // Past the last entry it returns (-1, null) and rewinds, so with two funcs the calls give
        // entry 0, entry 1, the sentinel, then entry 0 again.
        if (currFuncIndex == _numOfFuncs)
        {
            currFuncIndex = -1;
            return new KeyValuePair<float, Action>(-1, null);
        }
        
        return processesList[currFuncIndex];
    }
}
