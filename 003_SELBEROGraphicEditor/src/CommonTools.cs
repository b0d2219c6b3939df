// Stands in for the tracing helper "CommonTools.Tracing" (with "Consts.TracePaint") that
// GraphicEditor.OnPaint and DrawingLayer.Draw call and that no file or package supplies: it times
// nested StartTrack/EndTrack pairs and writes the message with the elapsed time to
// System.Diagnostics.Trace, only while the switch "GraphicEditorTracking" is on (app.config).
using System.Collections.Generic;
using System.Diagnostics;

namespace SELBERO.GraphicEditor
{
    internal static class CommonTools
    {
        internal static class Tracing
        {
            private static readonly BooleanSwitch m_Switch = new BooleanSwitch("GraphicEditorTracking", "Times the painting of the graphic editor");

            [System.ThreadStatic]
            private static Dictionary<int, Stack<long>> m_Starts;

            /// <summary>
            /// Starts timing track id. Tracks of one id may nest; EndTrack closes the latest.
            /// </summary>
            public static void StartTrack(int id)
            {
                if (m_Switch.Enabled)
                {
                    if (m_Starts == null)
                        m_Starts = new Dictionary<int, Stack<long>>();
                    if (!m_Starts.ContainsKey(id))
                        m_Starts[id] = new Stack<long>();
                    m_Starts[id].Push(Stopwatch.GetTimestamp());
                }
            }

            /// <summary>
            /// Ends the latest open track id and writes the formatted message with its duration.
            /// </summary>
            public static void EndTrack(int id, string format, params object[] args)
            {
                if (m_Switch.Enabled && m_Starts != null && m_Starts.ContainsKey(id) && m_Starts[id].Count > 0)
                {
                    double ms = (Stopwatch.GetTimestamp() - m_Starts[id].Pop()) * 1000.0 / Stopwatch.Frequency;
                    Trace.WriteLine(string.Format(format, args) + " (" + ms.ToString("0.000") + " ms)", "Track " + id);
                }
            }
        }
    }
}
