using ProgTV;

namespace UIC.Helpers
{
    /// <summary>
    /// One key event in the program's key codes: the key, how often it repeated and whether it went down.
    /// </summary>
    public class UICKeyEventArgs
    {
        public readonly EnumID Key;
        public readonly int RepeatCount;
        public readonly bool IsDown;

        public UICKeyEventArgs(EnumID key, int repeatCount, bool isDown)
        {
            Key = key;
            RepeatCount = repeatCount;
            IsDown = isDown;
        }
    }
}
