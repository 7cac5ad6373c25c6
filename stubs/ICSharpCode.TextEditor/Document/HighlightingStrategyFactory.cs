// Stand-in for ICSharpCode.TextEditor's HighlightingStrategyFactory: only
// CreateHighlightingStrategyForFile, which DummyXML.DoSaveAs assigns to
// Document.HighlightingStrategy. The strategy it returns is a placeholder that colors nothing.
namespace ICSharpCode.TextEditor.Document
{
    public class HighlightingStrategy
    {
    }

    public static class HighlightingStrategyFactory
    {
        public static HighlightingStrategy CreateHighlightingStrategyForFile(string fileName)
        {
            return new HighlightingStrategy();
        }
    }
}
