/*
 * Declares four empty XmlSerializer types, so that elements with these names can be read into and
 * written out of their parent. When one of them is read, its attributes and child content are
 * skipped as unknown nodes by default and an empty instance results. When one is written, it comes
 * out as an empty element.
 */
using System;

namespace iFile.iFileCustom.Classes
{
    // Child elements of CustomConfigureApp (UpdateTaxonomy.cs) that carry no values the tool
    // reads.
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Scoping
    {

    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutoMappingLiteral
    {

    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Software
    {

    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxonomyTableXMLPath
    {

    }
}
