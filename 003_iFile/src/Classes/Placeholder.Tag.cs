namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// The block a placeholder's tag cell marks, named as the import names it: "mem" the line items (#PRIM#), "tuple"
        /// a tuple's (#TUPLE#), "pri-lb-bl" the line items' company labels (#PRMUSRLBL#), "ser-scr-bl" the serial-to-notes
        /// numbers (#SERIAL#), "dom-mem-bl" the domain members' company labels (#DIMUSRLBL#); null for the others. It
        /// follows PlaceholderId, which LayoutEditorBL reads from that cell.
        /// </summary>
        public string Tag
        {
            get
            {
                switch (PlaceholderId)
                {
                    case "#PRIM#": return "mem";
                    case "#TUPLE#": return "tuple";
                    case "#PRMUSRLBL#": return "pri-lb-bl";
                    case "#SERIAL#": return "ser-scr-bl";
                    case "#DIMUSRLBL#": return "dom-mem-bl";
                    default: return null;
                }
            }
        }
    }
}
