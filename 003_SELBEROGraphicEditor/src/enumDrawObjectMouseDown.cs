namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// Answer of a drawing object or edit tool to a mouse press.
    /// </summary>
    public enum enumDrawObjectMouseDown
    {
        /// <summary>
        /// The object is complete.
        /// </summary>
        Done,
        /// <summary>
        /// The object is complete; a new one of the same kind starts at its RepeatStartingPoint.
        /// </summary>
        DoneRepeat,
        /// <summary>
        /// The object takes further input.
        /// </summary>
        Continue
    }
}
