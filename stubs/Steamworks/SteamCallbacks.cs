// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on: handlers are held but never called.

namespace Steamworks
{
    /// <summary>
    /// A registered handler for one kind of Steam event.
    /// </summary>
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate func;

        private Callback(DispatchDelegate func)
        {
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            return new Callback<T>(func);
        }
    }

    /// <summary>
    /// A handler for the result of one asynchronous Steam call.
    /// </summary>
    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate func;
        private SteamAPICall_t call;

        private CallResult(APIDispatchDelegate func)
        {
            this.func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func)
        {
            return new CallResult<T>(func);
        }

        /// <summary>
        /// Waits for the given call. A null handler keeps the one given before.
        /// </summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func)
        {
            if (func != null)
            {
                this.func = func;
            }
            call = hAPICall;
        }
    }
}
