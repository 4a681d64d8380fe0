using iFile.iFileCustom.UI.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// The auto-map handler attached to the source document window when it was launched.
        /// </summary>
        private static FrmHtmlEditor.DragDropTextEditor sourceDocumentDragDrop;

        /// <summary>
        /// Detaches the auto-map handler from the open source document window (ImportSourceDocument).
        /// </summary>
        public static void UnLoadEventsOfSourceDocument()
        {
            FrmHtmlEditor sourceDocument = FrmHtmlEditor.GetSourceDocumentWindowForm() as FrmHtmlEditor;
            if (sourceDocument != null && sourceDocumentDragDrop != null)
            {
                sourceDocument.DragDropAutoMap -= sourceDocumentDragDrop;
                sourceDocumentDragDrop = null;
            }
        }
    }
}
