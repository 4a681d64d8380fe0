/*
 * Reads the generic links of an XBRL generic linkbase into GenricLink objects whose arcs carry
 * label text. XmlReader streams the file once; within each generic link, arcs, locators and label
 * resources go into local lists, and after the link's end tag each arc's from label is swapped for
 * its locator href and label resource data is copied onto the arc. An arc whose target label
 * matches several label resources becomes one arc per resource.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml;

namespace TaxonomyLoader
{
    public class GenericClasses
    {
        /// <summary>
        /// GenericLinks and referencedSchemaFiles are always created, so a file with no generic
        /// links gives empty lists; the reader is closed after the whole file has been read.
        /// </summary>
        public GenericLinkbase ReadGenericLinkbase(string path, string srcXsdFileName)
        {
            GenericLinkbase labelLinkbase = new GenericLinkbase();
            labelLinkbase.GenericLinks = new List<GenricLink>();

            labelLinkbase.referencedSchemaFiles = new List<string>( );

            
            XmlReader rdr = XmlReader.Create(path);
            while (rdr.Read())
            {
                // Each gen:link start starts a new link whose arcs, locators and labels are
                // collected by the inner loop until its end tag.
                if (rdr.LocalName == "link" && rdr.NamespaceURI == "http://xbrl.org/2008/generic")
                {
                    GenricLink glink = new GenricLink();
                    List<Locator> locs = new List<Locator>();
                    List<GenericArc> glinkArcs = new List<GenericArc>();
                    List<GenericNode> glinkNodes = new List<GenericNode>();

         

                    
                    while(rdr.Read())
                    {
                        if (rdr.LocalName == "arc" && rdr.NamespaceURI == "http://xbrl.org/2008/generic")
                        {
                            GenericArc genArc = new GenericArc();

                            genArc.ArcRole = rdr.GetAttribute("arcrole", "http://www.w3.org/1999/xlink");
                            // FromHref holds the xlink:from label for now; it is replaced by the
                            // matching locator href once the whole link has been read.
                            genArc.FromHref = rdr.GetAttribute("from", "http://www.w3.org/1999/xlink");
          
                            genArc.To = rdr.GetAttribute("to", "http://www.w3.org/1999/xlink");
                            glinkArcs.Add(genArc);


                        } 
                        else if (rdr.NodeType == XmlNodeType.Element && rdr.LocalName == "loc" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                        {
                            Locator loc = new Locator();
                            string locHref = rdr.GetAttribute("href", "http://www.w3.org/1999/xlink");
                            loc.Href = locHref;

                            // The schema file part of each locator href, before any '#', is
                            // recorded once per distinct value.
                            string locFileN = locHref.Split('#')[0];
                            if ( !labelLinkbase.referencedSchemaFiles.Contains(locFileN))
                                labelLinkbase.referencedSchemaFiles.Add(locFileN);

  
                            loc.Label = rdr.GetAttribute("label", "http://www.w3.org/1999/xlink");
       
                            locs.Add(loc);
                        }
                        else if (rdr.LocalName == "label" && rdr.NamespaceURI == "http://xbrl.org/2008/label")
                        {
                            GenericNode gn = new GenericNode();

                            gn.Label = rdr.GetAttribute("label", "http://www.w3.org/1999/xlink");                         
                            if (rdr.GetAttribute("id" ) != null)
                                gn.Id =  rdr.GetAttribute("id");

                            // When a label omits xml:lang or xlink:role, the language defaults to
                            // "en" and the role to the standard label role.
                            if (rdr.GetAttribute("xml:lang" )!= null)
                                gn.Language = rdr.GetAttribute("xml:lang");
                            else gn.Language = "en";

                            if (rdr.GetAttribute("role", "http://www.w3.org/1999/xlink") != null)
                                gn.Role =  rdr.GetAttribute("role", "http://www.w3.org/1999/xlink");
                            else gn.Role = "http://www.xbrl.org/2003/role/label";

                            // ReadString takes the label element's text content as the label
                            // value.
                            gn.LabelValue = rdr.ReadString();

                            glinkNodes.Add(gn);
                        }
                        // End Glink
                        else if (rdr.LocalName == "link" && rdr.NamespaceURI == "http://xbrl.org/2008/generic")
                        {
                            break;
                        }
                    }
                    // Extra arcs wait in addList and are appended after the loop, so glinkArcs
                    // does not grow while indexed and the added arcs are not matched again.
                    List<GenericArc> addList = new List<GenericArc>();
                    for (int i=0; i<glinkArcs.Count ; i++)
                    {
                        foreach (Locator glc in locs)
                        {
                            Locator loc = glc;
                            // The from label becomes the href of the first locator with that
                            // label; with no matching locator FromHref keeps the label.
                            if (loc.Label == glinkArcs[i].FromHref)
                            {
                                glinkArcs[i].FromHref = loc.Href;
                                break;
                            }
                        }

                        // The first label resource matching the arc's To fills the arc itself;
                        // each later match makes a new arc with the same ArcRole, FromHref and To.
                        // For a target matched by an English and a French label in that order, the
                        // arc gets the English values and a new arc gets the French ones; an arc
                        // matching none keeps its label fields unset.
                        Boolean isAdd = true;

                        foreach (GenericNode gln in glinkNodes)
                        {
                            GenericNode node = gln;
                            if (node.Label == glinkArcs[i].To)
                            {
                                if (isAdd)
                                {
                                    glinkArcs[i].Id = node.Id;
                                    glinkArcs[i].LabelValue = node.LabelValue;
                                    glinkArcs[i].Language = node.Language;
                                    glinkArcs[i].Role = node.Role;
                                    isAdd = false;
                                }
                                else
                                {
                                    GenericArc ga = new GenericArc();
                                    ga.ArcRole = glinkArcs[i].ArcRole;
                                    ga.FromHref =  glinkArcs[i].FromHref;
                                    ga.To = glinkArcs[i].To;
                                    ga.Id = node.Id;
                                    ga.LabelValue = node.LabelValue;
                                    ga.Language = node.Language;
                                    ga.Role = node.Role;
                                    addList.Add(ga);
                                }
                            }
                        }
                    }
                    glinkArcs.AddRange(addList);
                    glink.GenArcs = glinkArcs;
                    labelLinkbase.GenericLinks.Add(glink);
                }
            }




            rdr.Close();




            return labelLinkbase;
        }

    }
}
