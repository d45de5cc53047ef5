// A plain stand-in for the Google Mobile Ads service: there is no network, so an ad "loads" by
// itself. As the real SDK, it answers on a later frame (Host.RunFrame), never inside the call.
// NoFill (ADS_NO_FILL=1) makes every load fail; Skip (ADS_SKIP=1) makes every rewarded video
// close without its reward. As on a device, events are raised on the SDK's own thread, not on
// Unity's main thread; an exception in a handler is logged there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GoogleMobileAds.Api
{
    public abstract class StandInAd
    {
        public static bool NoFill = Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1";
        public static bool Skip = Environment.GetEnvironmentVariable("ADS_SKIP") == "1";
        private static readonly List<Action> pending = new List<Action>();
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Load()
        {
            loaded = false;
            InTurn(() =>
            {
                if (NoFill)
                {
                    Raise(OnAdFailedToLoad, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
                else
                {
                    loaded = true;
                    Raise(OnAdLoaded, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Shows a loaded ad: it opens, runs the given steps and closes, one event a frame.
        /// </summary>
        protected void Play(params Action[] steps)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            InTurn(new Action[] { () => Raise(OnAdOpening, EventArgs.Empty) }.Concat(steps).Append(() => Raise(OnAdClosed, EventArgs.Empty)).ToArray());
        }

        protected void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private static void InTurn(params Action[] steps)
        {
            if (steps.Length > 0)
            {
                pending.Add(() =>
                {
                    steps[0]();
                    InTurn(steps.Skip(1).ToArray());
                });
            }
        }

        internal static void Step()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action step in due)
            {
                Thread sdk = new Thread(() =>
                {
                    try
                    {
                        step();
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.Log(e.Message);
                    }
                });
                sdk.Start();
                sdk.Join();
            }
        }
    }
}
