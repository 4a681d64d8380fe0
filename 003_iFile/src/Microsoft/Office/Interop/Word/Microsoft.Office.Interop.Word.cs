namespace Microsoft.Office.Interop.Word {
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    // Summary:
    //     Provides items that describe the page setup.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020971-0000-0000-C000-000000000046")]
    public interface PageSetup {
        //
        // Summary:
        //     Returns or sets the orientation of a document, section, or range.
        //
        // Returns:
        //     A value of type WdOrientation that represents the orientation of the selected
        //     object.
        WdOrientation Orientation { 
            // The DispId must match the dispatch id of the Word type library, because late-bound
            // calls are routed by this number rather than by the member name; the getter and
            // setter share it.
            [System.Runtime.InteropServices.DispIdAttribute(107)] get; 
            // The setter's In attribute marshals the value one way only, so Word never writes a
            // changed orientation back through this parameter.
            [System.Runtime.InteropServices.DispIdAttribute(107)][param: System.Runtime.InteropServices.In()] set; 
        }
    }
    
    // Summary:
    //     Represents a contiguous area in a document. Each Range object is defined by a
    //     starting character position and an ending character position. Use the Range
    //     property to return a Range object.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002095E-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Text")]
    public interface Range {
        //
        // Summary:
        //     Returns or sets the text in the range or control.
        //
        // Returns:
        //     The text in the range or control.
        string Text {
            // DispId 0 marks Text as the default member, which agrees with the DefaultMember
            // attribute on the interface; changing either one alone makes the two disagree.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Both accessors marshal the text as a BSTR, which is the string form Word expects; a
            // different MarshalAs would corrupt the text crossing the COM boundary.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        // Summary:
        //     Returns or sets the starting position of the range.
        //
        // Returns:
        //     The starting character position for the range.
        int Start { 
            // Start and End are character positions in the document; Word keeps Start no greater
            // than End, so code that moves both should set them in an order that never inverts the
            // range.
            [System.Runtime.InteropServices.DispIdAttribute(3)] get; 
            [System.Runtime.InteropServices.DispIdAttribute(3)][param: System.Runtime.InteropServices.In()] set; 
        }
        
        // Summary:
        //     Returns or sets the ending position of the range.
        //
        // Returns:
        //     The ending character position for the range.
        int End { 
            // End has its own dispatch id of 4, distinct from Start's 3; swapping the two ids
            // would silently read or write the wrong boundary.
            [System.Runtime.InteropServices.DispIdAttribute(4)] get; 
            [System.Runtime.InteropServices.DispIdAttribute(4)][param: System.Runtime.InteropServices.In()] set; 
        }
        
        // Summary:
        //     Pastes the contents of the Clipboard into the specified range, replacing the
        //     contents of the range.
        [System.Runtime.InteropServices.DispIdAttribute(121)]
        void Paste();
        
        // Summary:
        //     Inserts a break at the start of the range, extending the range to include the
        //     new break.
        //
        // Parameters:
        //   Type:
        //     Optional
        //
        //     Object. The type of break to be inserted. Can be any member of the WdBreakType
        //     enumeration.
        [System.Runtime.InteropServices.DispIdAttribute(122)]
        void InsertBreak([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Type);
    }
    
    // Summary:
    //     Represents a selected range of text or the insertion point. A selection can
    //     be thought of as a collapsible and extendible Range object that has its location
    //     and extent defined by a starting character position and an ending character
    //     position. The beginning or end of a selection can be set with the StartOf and
    //     EndOf methods.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020975-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Text")]
    public interface Selection {
        //
        // Summary:
        //     Copies the text of the specified range onto the Clipboard.
        [System.Runtime.InteropServices.DispIdAttribute(120)]
        void Copy();
        
        //
        // Summary:
        //     Extends the selection to include the entire document.
        [System.Runtime.InteropServices.DispIdAttribute(524)]
        void WholeStory();
    }
    
    // Summary:
    //     Represents a table. Use the Table property to return a Table object.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020951-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Range")]
    public interface Table {
        //
        // Summary:
        //     Adjusts the sizing of a table.
        //
        // Parameters:
        //   Behavior:
        //     Required. Specifies how to automatically adjust the size of a table. Can be
        //     one of these WdAutoFitBehavior constants: wdAutoFitContent, wdAutoFitFixed,
        //     or wdAutoFitWindow.
        //
        // Remarks:
        //     The AutoFitBehavior method corresponds to the AutoFitBehavior argument of the
        //     AutoFit method.. If there's preferred width specified for the table and you
        //     apply AutoFitBehavior to that table, then AutoFitBehavior would fail.
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void AutoFitBehavior([System.Runtime.InteropServices.InAttribute()] WdAutoFitBehavior Behavior);
    }
    
    // Summary:
    //     A collection of Table objects. Use the Tables property to return the Tables
    //     collection.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002094D-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface Tables : System.Collections.IEnumerable {
        //
        // Summary:
        //     Returns an IEnumerator that iterates through a collection.
        //
        // Returns:
        //     An System.Collections.IEnumerator object that can be used to iterate through
        //     the collection.
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKey"+
            "Token=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    // Summary:
    //     Specifies the way in which Microsoft Word automatically sizes table columns
    //     to fit their contents. Used for the AutoFitBehavior method.
    public enum WdAutoFitBehavior {
        
        // Summary:
        //     Adjusts column width every time the table or cell is changed. Each column's
        //     width is irrelevant as long as it's smaller than the table width.
        wdAutoFitFixed = 0,
        
        // Summary:
        //     AutoFits the table so that each cell fits the contents best. The width is recalculated
        //     every time the contents of the table is changed.
        wdAutoFitContent = 1,
        
        // Summary:
        //     AutoFits the table according to the width of its window. The table width is
        //     set to the width of containing text that's between the current left and right
        //     indent settings.
        wdAutoFitWindow = 2,
    }
    
    // Summary:
    //     Specifies the orientation of the page.
    public enum WdOrientation {
        
        // Summary:
        //     Sets the page orientation to portrait.
        wdOrientPortrait = 0,
        
        // Summary:
        //     Sets the page orientation to landscape.
        wdOrientLandscape = 1,
    }
    
    // Summary:
    //     Specifies how to save the open documents.
    public enum WdSaveOptions {
        
        // Summary:
        //     Does not save pending changes.
        wdDoNotSaveChanges = 0,
        
        // Summary:
        //     Saves all changes before closing.
        wdSaveChanges = -1,
        
        // Summary:
        //     Displays a dialog box prompting the user to save all documents.
        wdPromptToSaveChanges = -2,
    }
    
    // Summary:
    //     A window. A window is the part of the Microsoft Word user interface used directly
    //     by the user.
    //     Use the Window property to return a Window object that represents the active
    //     window.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020962-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Caption")]
    public interface Window {
        //
        // Summary:
        //     Returns a Selection object that represents the current selection, or creates
        //     a new Selection object. Read-only.
        //
        // Returns:
        //     The currently selected range, or creates a new selection.Read-only.
        Selection Selection {
            // Selection uses dispatch id 4 on Window, which is a different interface from Range,
            // so the same number there refers to a different member and must not be copied across.
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    // Summary:
    //     Represents the Microsoft Word application.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020970-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface _Application {
        //
        // Summary:
        //     Returns a Documents collection that represents all the open documents.
        //
        // Returns:
        //     Returns a Documents collection that represents all the open documents.
        Documents Documents {
            // Documents is returned as an interface pointer, and each returned COM object holds a
            // reference until it is released.
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        // Summary:
        //     Quits Microsoft Word.
        //
        // Parameters:
        //   SaveChanges:
        //     Optional
        //
        //     Object. Specifies how to save the open documents. Can be any member of the
        //     WdSaveOptions enumeration.
        //
        //   OriginalFormat:
        //     Optional
        //
        //     Object. Not used with Word.
        //
        //   RouteDocument:
        //     Optional
        //
        //     Object. Not used with Word.
        [System.Runtime.InteropServices.DispIdAttribute(1105)]
        void Quit([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object SaveChanges, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object OriginalFormat, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object RouteDocument);
    }
    
    // Summary:
    //     Represents a document in the current Microsoft Word session.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002096B-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface _Document {
        //
        // Summary:
        //     Returns the Tables collection for the object.
        //
        // Returns:
        //     Returns the Tables collection for the object.
        Tables Tables {
            // Tables has dispatch id 6 on the document, the same number as Documents on the
            // application; ids are scoped per interface, so this is not a conflict.
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        // Summary:
        //     Returns a PageSetup object that represents the page setup for the specified
        //     document.
        //
        // Returns:
        //     Returns a PageSetup object that represents the page setup for the specified
        //     document.
        PageSetup PageSetup {
            // The getter and setter of PageSetup both use id 1101, and both marshal the object as
            // an interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(1101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // Assigning a whole PageSetup object replaces every page setting at once; setting only
            // Orientation through the getter changes just that value.
            [System.Runtime.InteropServices.DispIdAttribute(1101)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        // Summary:
        //     Returns a Window object that represents the active window (the window with
        //     the focus).
        //
        // Returns:
        //     Returns a Window object that represents the active window (the window with
        //     the focus).
        Window ActiveWindow {
            // ActiveWindow is the entry point to Selection, so copying the whole document first
            // needs this window, then WholeStory, then Copy.
            [System.Runtime.InteropServices.DispIdAttribute(42)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        // Summary:
        //     Returns a Range object that represents the portion of a document that's identified
        //     by the specified starting and ending character positions.
        //
        // Parameters:
        //   Start:
        //     Optional
        //
        //     Object. The character position at the beginning of the range.
        //
        //   End:
        //     Optional
        //
        //     Object. The character position at the end of the range.
        //
        // Returns:
        //     Returns a Range object that represents the portion of a document that's identified
        //     by the specified starting and ending character positions.
        [System.Runtime.InteropServices.DispIdAttribute(2000)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Range Range([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Start, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object End);
        
        // Summary:
        //     Saves changes to a document. If the document has not been previously saved,
        //     Microsoft Word displays the Save As dialog box, which prompts the user for
        //     a file name.
        //
        // Parameters:
        //   FileName:
        //     Optional
        //
        //     Object. A value that specifies the path name of the file. If this argument
        //     isn't specified, the existing file name is used. If the document has not been
        //     saved previously and you omit this argument, Word displays the Save As dialog
        //     box.
        //
        //   FileFormat:
        //     Optional
        //
        //     Object. Specifies the format in which to save the file. Uses the WdSaveFormat
        //     constants such as wdFormatDocumentDefault or wdFormatHTML.
        //
        //   LockComments:
        //     Optional
        //
        //     Object. True to lock the document for comments. The default value is false.
        //
        //   Password:
        //     Optional
        //
        //     Object. A password to be used to open the document file. The case of the string
        //     is preserved, but Microsoft Word ignores any passwords longer than 15 characters.
        //
        //   AddToRecentFiles:
        //     Optional
        //
        //     Object. True to have Microsoft Word add the specified document to the list
        //     of recently used files at the bottom of the File menu. If you omit this argument,
        //     the default value is true.
        //
        //   WritePassword:
        //     Optional
        //
        //     Object. A password to be used to save any changes to the document file. The
        //     case of the string is preserved, but Microsoft Word ignores any passwords longer
        //     than 15 characters.
        //
        //   ReadOnlyRecommended:
        //     Optional
        //
        //     Object. True to have Microsoft Word display a dialog box the next time the
        //     document is opened that suggests the document be opened as read-only. The default
        //     value is false.
        //
        //   EmbedTrueTypeFonts:
        //     Optional
        //
        //     Object. True to save TrueType fonts with the document.
        //
        //   SaveNativePictureFormat:
        //     Optional
        //
        //     Object. If you save the document in a format other than the native Microsoft
        //     Word format (.doc), this argument determines whether graphic objects that were
        //     converted from the native Word format are saved in a format other than Windows
        //     metafile (.wmf). For example, if you save an inline shape, this argument determines
        //     whether the inline shape is saved in the converted format (Windows metafile)
        //     or saved in its native format (enhanced metafile).
        //
        //   SaveFormsData:
        //     Optional
        //
        //     Object. True to save the data entered in a form as a record in the document.
        //     Data saved in tab-delimited format for import can be read by the mail merge
        //     handlers of Word and other Windows-based word processing programs.
        //
        //   SaveAsAOCELetter:
        //     Optional
        //
        //     Object. True to mark the document with Authorityand Consent in Email Law letter
        //     elements.
        //
        //   Encoding:
        //     Optional
        //
        //     Object. The code page to use for saving the file. For a list of valid code
        //     page values, see Code Page Identifiers in the Platform SDK documentation.
        //
        //   InsertLineBreaks:
        //     Optional
        //
        //     Object. true to insert line breaks at the end of each line of text when Microsoft
        //     Word saves the current document as a text-only file. Available only for text-only
        //     formats.
        //
        //   AllowSubstitutions:
        //     Optional
        //
        //     Object. True to allow the conversion program to insert substitute characters
        //     when saving the file in a text-only format. Substitute characters are inserted
        //     when Word can't find a character represented in its character set by the character
        //     set of the text-only format. For example, if you save a file in MS-DOS format,
        //     Word replaces the copyright character (©) with the string "(c)." Available
        //     only for text-only formats.
        //
        //   LineEnding:
        //     Optional
        //
        //     Object. Available only for text-only formats.
        //
        //   AddBiDiMarks:
        //     Optional
        //
        //     Object. true to add bi-directional (BiDi) Unicode control characters when saving
        //     a file using a text-only format.
        [System.Runtime.InteropServices.DispIdAttribute(376)]
        void SaveAs([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FileName, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FileFormat, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object LockComments, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Password, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object AddToRecentFiles, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object WritePassword, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ReadOnlyRecommended, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object EmbedTrueTypeFonts, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object SaveNativePictureFormat, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object SaveFormsData, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object SaveAsAOCELetter, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Encoding, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object InsertLineBreaks, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object AllowSubstitutions, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object LineEnding, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OptionalAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object AddBiDiMarks);
    }
}
