// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on: handlers are never called.

namespace Steamworks
{
    /// <summary>
    /// A registered handler for one kind of Steam event.
    /// </summary>
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            return new Callback<T>();
        }
    }

    /// <summary>
    /// A handler for the result of one asynchronous Steam call.
    /// </summary>
    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        public static CallResult<T> Create(APIDispatchDelegate func)
        {
            return new CallResult<T>();
        }

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func)
        {
        }
    }
}
