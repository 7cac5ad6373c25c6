// Stand-in for ICSharpCode.TextEditor's DocumentEventArgs and DocumentEventHandler: the event
// shape of Document.DocumentChanged, as DummyXML subscribes to it. The arguments carry nothing.
using System;

namespace ICSharpCode.TextEditor.Document
{
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class DocumentEventArgs : EventArgs
    {
    }
}
