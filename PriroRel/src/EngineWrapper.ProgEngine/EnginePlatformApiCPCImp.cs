using System;

namespace EngineWrapper.ProgEngine
{
    /// <summary>The engines' link to the program: BackApi takes what a player reports back.</summary>
    public class EnginePlatformApiCPCImp
    {
        public static readonly EnginePlatformApiCPCImp g_DefaultEnginePlatformApi = new EnginePlatformApiCPCImp();

        public readonly BackApi _BackApi = new BackApi();

        public class BackApi
        {
            public int VideoWidth;
            public int VideoHeight;
            public float Ratio;
            public event Action<BaseEngine.GraphID> VideoSizeChanged;
            public event Action<BaseEngine.GraphID> AfterInitPlayback;

            /// <summary>The video's frame size and the ratio to show it at (0 for its own).</summary>
            public void DoVideoSize(BaseEngine.GraphID graph, int width, int height, float ratio, bool force)
            {
                VideoWidth = width;
                VideoHeight = height;
                Ratio = ratio;
                VideoSizeChanged?.Invoke(graph);
            }

            /// <summary>The player's output is attached and playback can be shown.</summary>
            public void DoAfterInitPlayback(BaseEngine.GraphID graph)
            {
                AfterInitPlayback?.Invoke(graph);
            }
        }
    }
}
