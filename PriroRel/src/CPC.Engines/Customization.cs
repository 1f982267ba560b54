namespace CPC.Customization
{
    /// <summary>The settings of this build of the program.</summary>
    public class Manager
    {
        public static readonly Manager Current = new Manager();

        /// <summary>The aspect ratio forced on video, or 0 to keep the video's own.</summary>
        public float ForceRatio;

        public float GetForceRatio()
        {
            return ForceRatio;
        }
    }
}
