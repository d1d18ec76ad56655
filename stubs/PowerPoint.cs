// Stands in for Microsoft PowerPoint's interop (Microsoft.Office.Interop.PowerPoint, Microsoft.Office.Core),
// which needs PowerPoint itself: only what fileType calls. A .pptx is read with DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public class Application
    {
        public Presentations Presentations = new Presentations();

        /// <summary>
        /// Quit does nothing here, unlike PowerPoint's, which ends the program.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Presentations
    {
        /// <summary>
        /// The three flags are ignored and the file is always opened read-only.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            using (PresentationDocument document = PresentationDocument.Open(FileName, false))
            {
                PresentationPart part = document.PresentationPart;
                Presentation presentation = new Presentation();
                foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
                {
                    P.ShapeTree tree = ((SlidePart)part.GetPartById(id.RelationshipId)).Slide.CommonSlideData.ShapeTree;
                    // Only plain shapes are kept, so groups, pictures and table frames are missing
                    // from Shapes, which in PowerPoint holds them all.
                    presentation.Slides.Add(new Slide { Shapes = tree.Elements<P.Shape>().Select(ReadShape).ToList() });
                }
                return presentation;
            }
        }

        private static Shape ReadShape(P.Shape shape)
        {
            string text = shape.TextBody == null ? null : string.Join("\r", shape.TextBody.Elements<A.Paragraph>()
                .Select(paragraph => string.Concat(paragraph.Descendants<A.Text>().Select(run => run.Text))));
            return new Shape
            {
                HasTextFrame = text == null ? MsoTriState.msoFalse : MsoTriState.msoTrue,
                TextFrame = new TextFrame
                {
                    HasText = string.IsNullOrEmpty(text) ? MsoTriState.msoFalse : MsoTriState.msoTrue,
                    TextRange = new TextRange { Text = text }
                }
            };
        }
    }

    public class Presentation
    {
        public Slides Slides = new Slides();

        public void Close()
        {
        }
    }

    // Numbered from 1, as in PowerPoint.
    public class Slides : List<Slide>
    {
        public new Slide this[int index] => base[index - 1];
    }

    public class Slide
    {
        public List<Shape> Shapes;
    }

    public class Shape
    {
        public MsoTriState HasTextFrame;
        public TextFrame TextFrame;
    }

    public class TextFrame
    {
        public MsoTriState HasText;
        public TextRange TextRange;
    }

    public class TextRange
    {
        public string Text;
    }
}
