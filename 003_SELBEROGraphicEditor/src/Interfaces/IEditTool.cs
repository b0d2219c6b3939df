using System.Collections.Generic;
using System.Windows.Forms;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor.Interfaces
{
    /// <summary>
    /// A tool that works on existing drawing objects in the editor's edit command.
    /// </summary>
    public interface IEditTool
    {
        /// <summary>
        /// The tool takes a rubber band selection (SetHitObjects).
        /// </summary>
        bool SupportSelection { get; }
        void OnKeyDown(GraphicEditor editor, KeyEventArgs e);
        enumDrawObjectMouseDown OnMouseDown(GraphicEditor editor, UnitPoint point, SnapPointBase snappoint);
        void OnMouseUp(GraphicEditor editor, UnitPoint point, SnapPointBase snappoint);
        void SetHitObjects(UnitPoint point, List<DrawObjectBase> list);
        void Finished();
    }
}
