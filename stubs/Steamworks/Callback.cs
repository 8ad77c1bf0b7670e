// Stand-in for Steamworks.Callback<T> (Steamworks.NET): a handler registered for one Steam callback type.
// No Steam client runs here, so nothing dispatches to it.
namespace Steamworks
{
	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		private readonly DispatchDelegate _func;

		private Callback(DispatchDelegate func)
		{
			_func = func;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>(func);
		}
	}
}
