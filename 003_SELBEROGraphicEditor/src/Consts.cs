namespace SELBERO.GraphicEditor
{
    internal static class Consts
    {
        /// <summary>
        /// Track id of the editor's paint pass (CommonTools.Tracing).
        /// </summary>
        public const int TracePaint = 1;
    }
}
