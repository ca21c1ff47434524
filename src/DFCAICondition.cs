/*
 * Abstract readiness test that AI conditions override, taking two typed inputs and an untyped
 * argument.
 */
using UnityEngine;

public abstract class DFCAICondition<T,V>{
	
	public abstract bool ready(T t,V v,object arg);
}
