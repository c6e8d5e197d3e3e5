// Stand-in for the MicroStation host (Bentley.MstnPlatformNET, Bentley.DgnPlatformNET), which no registry
// serves: a plain session with an active file and model that the host's side can switch, and elements
// that only keep what they are given.
// No design file is read or written; the host's side sets UorPerMaster on the active model.
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;

namespace Bentley.MstnPlatformNET
{
    public class Session
    {
        public static Session Instance { get; } = new Session();

        private DgnFile file = new DgnFile();
        private DgnModel model = new DgnModel();

        public DgnFile GetActiveDgnFile() => file;

        public DgnModel GetActiveDgnModel() => model;

        /// <summary>
        /// Host's side: the user opens another design file or switches the active model
        /// </summary>
        public void MakeActive(DgnFile activeFile, DgnModel activeModel)
        {
            file = activeFile;
            model = activeModel;
        }
    }
}

namespace Bentley.DgnPlatformNET
{
    public class DgnFile
    {
    }

    public class ModelInfo
    {
        /// <summary>
        /// Units of resolution per master unit
        /// </summary>
        public double UorPerMaster { get; set; } = 1;
    }

    public class DgnModel
    {
        private readonly ModelInfo info = new ModelInfo();

        public ModelInfo GetModelInfo() => info;
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element : IDisposable
    {
        /// <summary>
        /// Nothing is held outside the element, so disposing it loses nothing
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class LineElement : Element
    {
        /// <summary>
        /// The model and template go unused in this stub, unlike MicroStation, where the template
        /// element supplies the new element's symbology.
        /// </summary>
        public LineElement(DgnModel model, Element template, DSegment3d segment)
        {
            Segment = segment;
        }

        public DSegment3d Segment { get; }
    }

    public class ComplexShapeElement : Element
    {
        public ComplexShapeElement(DgnModel model, Element template)
        {
        }

        /// <summary>
        /// Component elements in the order they were added
        /// </summary>
        public List<Element> Components { get; } = new List<Element>();

        public void AddComponentElement(Element element)
        {
            Components.Add(element);
        }
    }
}
