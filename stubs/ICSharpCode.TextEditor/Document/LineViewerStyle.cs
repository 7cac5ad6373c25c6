// Stand-in for ICSharpCode.TextEditor's LineViewerStyle: the two values DummyXML sets on
// TextEditorControl.LineViewerStyle.
namespace ICSharpCode.TextEditor.Document
{
    public enum LineViewerStyle
    {
        None,
        FullRow
    }
}
