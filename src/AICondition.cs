/// <summary>
/// Abstract test of whether an action is ready, given two values and an argument.
/// </summary>
public abstract class AICondition<T, V>
{
	public abstract bool ready(T t, V v, object arg);
}
