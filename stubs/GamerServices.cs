// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (the Xbox LIVE guide: sign-in,
// storage device selector and marketplace), which MonoGame does not have. Sign-in is a service, so
// it signs the machine's local user in at once, with no LIVE; the game stays in trial (unpaid)
// unless a test's own call sets Guide.SimulateTrialMode to false.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class SignedInGamer
    {
        public string Gamertag;
        public GamerPrivileges Privileges = new GamerPrivileges();

        public bool IsSignedInToLive
        {
            get { return false; }
        }
    }

    public class SignedInGamerCollection
    {
        internal Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        public int Count
        {
            get { return gamers.Count; }
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                SignedInGamer gamer;
                gamers.TryGetValue(index, out gamer);
                return gamer;
            }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public static class Guide
    {
        // no purchase is ever made here: only a test sets this to false
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        // the stand-ins show no guide
        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; (int)index < paneCount && index <= PlayerIndex.Four; index++)
            {
                if (Gamer.SignedInGamers[index] == null)
                {
                    SignedInGamer gamer = new SignedInGamer();
                    gamer.Gamertag = Environment.UserName;
                    Gamer.SignedInGamers.gamers[index] = gamer;
                }
            }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            DeviceResult result = new DeviceResult();
            result.AsyncState = state;
            result.device = new StorageDevice();
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((DeviceResult)result).device;
        }

        class DeviceResult : IAsyncResult
        {
            public StorageDevice device;

            public object AsyncState { get; set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return new ManualResetEvent(true); }
            }

            public bool CompletedSynchronously
            {
                get { return true; }
            }

            public bool IsCompleted
            {
                get { return true; }
            }
        }
    }
}
