// Stand-in for the parts of XNA 3.1's framework that MonoGame (XNA 4's API) has not kept:
// the Microsoft.Xna.Framework.Net namespace (only named in using lines) and GameTime.TotalRealTime
// (MonoGame's GameTime carries one clock, so the real time is its TotalGameTime).
using System;

namespace Microsoft.Xna.Framework.Net
{
}

namespace Microsoft.Xna.Framework
{
    public static class GameTimeRealTime
    {
        extension(GameTime time)
        {
            public TimeSpan TotalRealTime
            {
                get { return time.TotalGameTime; }
            }
        }
    }
}
