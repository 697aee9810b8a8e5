/*
 * Static helpers for the canvas: a default arrow cursor, selecting or clearing the selection of
 * every graphic by index, and trace dumps. Because of the Conditional attribute, calls to the
 * dumps exist only in DEBUG builds.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    internal static class HelperFunctions
    {
        /// <summary>
        /// 默认光标
        /// </summary>
         public static Cursor DefaultCursor
         {
            get
            {
                return Cursors.Arrow;
            }
         }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="drawingCanvas">画布</param>
        public static void SelectAll(DrawingCanvas drawingCanvas)
        {
            // Each item is reached through the canvas's Count and indexer, so an empty canvas does
            // nothing.
            for (int i = 0; i < drawingCanvas.Count; i++)
            {
                drawingCanvas[i].IsSelected = true;
            }
        }
        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="drawingCanvas">画布</param>
        public static void UnselectAll(DrawingCanvas drawingCanvas)
        {
            for (int i = 0; i < drawingCanvas.Count; i++)
            {
                drawingCanvas[i].IsSelected = false;
            }
        }
        #region Debug helper functions

        /// <summary>
        /// 打印调试图形列表
        /// </summary>
        /// <param name="graphicsList">图形集合列表</param>
        /// <param name="header">头部信息</param>
        [Conditional("DEBUG")]
        public static void Dump(VisualCollection graphicsList, string header)
        {
            // Blank lines frame the header in the trace output.
            Trace.WriteLine(string.Empty);
            Trace.WriteLine(header);
            Trace.WriteLine(string.Empty);

            foreach (GraphicsBase graphics in graphicsList)
            {
                
            }
        }

        [Conditional("DEBUG")]
        public static void Dump(VisualCollection graphicsList)
        {
        }

        #endregion
    }
}
