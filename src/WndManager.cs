/*
 * Keeps a list of shown UI states. Push shows a state, runs the optional callback and appends the
 * state. Pop acts only on states already in the list: it exits the state, runs the callback and
 * removes it. The list overloads do the same for each element, so the callback runs once per
 * state. Clear empties the list without exiting anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class WndManager : MonoBehaviour{
	
	/// 窗口集合	
	public List<UIState> lstStates = new List<UIState>();

    void Start()
    {

    }

    void Update()
    {

    }

	/// Push
	public void Push(UIState state, Action ev = null)
	{
        if (state == null)
        {
            return;
        }
        

        state.Show();
		if( ev != null){
			ev();
		}
		
		// Duplicates are not checked: pushing a state twice adds two entries, and Pop removes only
		// one of them.
		lstStates.Add( state );
	}

	/// Push
	public void Push (List <UIState> states, Action ev = null){
		states.ForEach( p => {
			Push( p, ev );
		});
	}

	/// Pop
	public void Pop(UIState state, Action ev = null){
        if (state == null || !lstStates.Contains(state))
        {
            return;
        }
        state.Exit();

         if( ev != null){
             ev();
         }

         lstStates.Remove( state );
	}
	
	/// Pop
	public void Pop(List <UIState> states, Action ev = null)
	{
		states.ForEach(p =>
		{
			Pop(p, ev);
		});
	}

    /// Clear
    public void Clear()
    {
        lstStates.Clear();
    }


}
