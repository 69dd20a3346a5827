using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stack of close callbacks for the back key: windows push their close action, and the Escape
/// handler pops and runs the newest. Push ignores duplicates.
/// </summary>
public static class KZEscapeClass
{
	private static Stack<System.Action> _actionStack = new Stack<System.Action>();

	public static void Init()
	{
		_actionStack.Clear();
	}

	public static void Push(System.Action close)
	{
		if( !_actionStack.Contains(close) )
			_actionStack.Push(close);
	}
	
	/// <summary>
	/// Pops whatever is on top, provided close is anywhere in the stack.
	/// </summary>
	public static System.Action Pop(System.Action close)
	{
		if( _actionStack.Contains(close) )
			return _actionStack.Pop();
		
		return null;
	}

	public static System.Action Pop()
	{
		if( _actionStack.Count > 0 )
			return _actionStack.Pop();

		return null;
	}
}
