/*
 * Base for shapes defined by a list of PathPoint nodes, plus a flag saying whether the path joins
 * back to its start. Each node holds a point and optional incoming and outgoing control points.
 * Store writes the flag as an attribute and each node as a PathPoint element under a PathList
 * child, then hands the element to the base class. Load reads the same layout back before calling
 * the base class.
 */
using System.Windows;
using System.Collections.Generic;
using System;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsPathBase : GraphicsUnique
    {
        private bool _isClosed;

        /// <summary>
        /// Setting the flag redraws at once, so the closing segment appears or disappears. Load
        /// writes the field directly and skips this redraw.
        /// </summary>
        public bool IsClosed
        {
            get { return this._isClosed; }
            set
            {
                _isClosed = value;
                RefreshDrawing();
            }
        }

        private List<PathPoint> _pathList = new List<PathPoint>();
        /// <summary>
        /// Only a getter is exposed, but the list itself is mutable. Callers that add or replace
        /// nodes must call RefreshDrawing themselves, as GraphicsPathLine does.
        /// </summary>
        public List<PathPoint> PathList
        {
            get { return _pathList; }
        }

        public GraphicsPathBase() : base()
        {

        }

        /// <summary>
        /// Copies the canvas's current size, line width, colour and scale into the shape, both as
        /// canvas size and as effective line width.
        /// </summary>
        public GraphicsPathBase(DrawingCanvas canvas)
            : base()
        {
            this.canvasWidth = canvas.ActualWidth;
            this.canvasHeight = canvas.ActualHeight;
            canvasW = canvas.ActualWidth;
            canvasH = canvas.ActualHeight;
            graphicsLineWidth = canvas.LineWidth;
            graphicsObjectColor = canvas.ObjectColor;
            graphicsActualScale = canvas.ActualScale;
            effectLineWidth = canvas.LineWidth;

        }

        protected override void Store(ref XmlElement element)
        {
            element.SetAttribute("_isClosed", _isClosed.ToString());
            var PathListElement = element.OwnerDocument.CreateElement("PathList");
            for (int i = 0; i < PathList.Count; i++)
            {
                var WayPtElement = element.OwnerDocument.CreateElement("PathPoint");
                // Points are written with the en-us culture, so the decimal separator is a dot.
                // Point.Parse in Load uses the invariant culture and reads them back the same way.
                WayPtElement.SetAttribute("PreControl", this.PathList[i].PreControl.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-us")));
                WayPtElement.SetAttribute("CurPoint", this.PathList[i].CurPoint.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-us")));
                WayPtElement.SetAttribute("NextControl", this.PathList[i].NextControl.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-us")));
                WayPtElement.SetAttribute("HasPreControl", this.PathList[i].HasPreControl.ToString());
                WayPtElement.SetAttribute("HasNextControl", this.PathList[i].HasNextControl.ToString());
                PathListElement.AppendChild(WayPtElement);
            }
            element.AppendChild(PathListElement);
            base.Store(ref element);
        }

        public override void Load(XmlElement element)
        {
            // A missing or unreadable attribute leaves the path open, because TryParse yields
            // false on failure.
            Boolean.TryParse(element.GetAttribute("_isClosed"),out _isClosed);
            var PathListElement = element.SelectSingleNode("PathList") as XmlElement;
            // Nodes are appended without clearing PathList. Loading into a path that already has
            // nodes keeps the old nodes ahead of the loaded ones.
            if (PathListElement != null && PathListElement.HasChildNodes)
            {
                foreach(var WayPtTemp in PathListElement.ChildNodes)
                {
                    // Child nodes that are not elements, such as comments, are skipped. An element
                    // missing any of the five attributes makes the Parse calls throw.
                    var WayPtElement = WayPtTemp as XmlElement;
                    if (WayPtElement != null)
                    {
                        var PreControl = Point.Parse(WayPtElement.GetAttribute("PreControl"));
                        var CurPoint = Point.Parse(WayPtElement.GetAttribute("CurPoint"));
                        var NextControl = Point.Parse(WayPtElement.GetAttribute("NextControl"));
                        var HasPreControl = Boolean.Parse(WayPtElement.GetAttribute("HasPreControl"));
                        var HasNextControl= Boolean.Parse(WayPtElement.GetAttribute("HasNextControl"));
                        var PathPt = new PathPoint() { PreControl = PreControl, CurPoint = CurPoint, NextControl = NextControl, HasNextControl = HasNextControl, HasPreControl = HasPreControl };
                        this.PathList.Add(PathPt);
                    }
                }
            }
            base.Load(element);
        }
    }
}
