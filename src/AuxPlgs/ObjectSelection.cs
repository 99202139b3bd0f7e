using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace TorvaNex.AuxPlgs
{
    public static class ObjectSelection
    {
        /// <summary>
        /// Every entity of the drawing carrying XData of the application, or null when there is
        /// none.
        /// </summary>
        public static SelectionSet XFilterByXData(string appName)
        {
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            SelectionFilter filter = new SelectionFilter(new[] { new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName) });
            PromptSelectionResult result = editor.SelectAll(filter);
            return result.Status == PromptStatus.OK ? result.Value : null;
        }
    }
}
