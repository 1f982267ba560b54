namespace ProgTV
{
    /// <summary>
    /// The program's own key codes, which the platforms' keys are converted to.
    /// </summary>
    public enum EnumID
    {
        None,
        Up,
        Down,
        Left,
        Right,
        OK,
    }
}
