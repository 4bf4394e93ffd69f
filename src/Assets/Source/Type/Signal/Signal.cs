namespace Assets.Source.Type.Signal
{
	public class Signal<T> : global::Signal.Signal<T>
	{
	}
}
