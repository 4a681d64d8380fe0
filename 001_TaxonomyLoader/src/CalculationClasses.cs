/*
 * Reads an XBRL calculation linkbase into a CalculationLinkbase, and writes calculation links back
 * out as linkbase XML text. Reading streams the file once. Each roleRef becomes a RoleRef. Each
 * calculationLink collects its own arcs and locators, resolves arc labels to locator hrefs, and
 * then rebuilds the arcs as a tree through GetCalculationArcs and GetCalculationTreeRecursive.
 * Writing registers each link role in the caller's RoleType list, prunes each link's arc list in
 * place, derives locators from the arcs that remain, and emits every roleRef ahead of the
 * calculationLink elements.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System;
using System.Linq;
using System.Text;

using System.IO;
using System.Globalization;
using TaxonomyLoader.Manage;

namespace TaxonomyLoader
{
    [Serializable]
    public class CalculationClasses
    {

        /// This function is used to Read Calculation Linkbase.
        /// <paramref name="path"/>
        public CalculationLinkbase ReadCalculationLinkbase(string path, string srcXsdFileName)
        {
            //Get object of CalculationLinkbase to Read a XML Calculation Linkbase.
            CalculationLinkbase calculationLinkbase = new CalculationLinkbase();

            calculationLinkbase.CalculationLinks = new List<CalculationLink>();
            calculationLinkbase.Roles = new List<RoleRef>();
            calculationLinkbase.referencedSchemaFiles = new List<string>();

            // The reader is created outside the try, so a missing or unreadable file throws here
            // without being logged.
            XmlReader xmlReader = XmlReader.Create(path);
            try
            {
		
		#region ReadCalculationLinkbase


		
		while(xmlReader.Read()){
		    // Matched by local name and the linkbase namespace. href and roleURI are copied only
		    // when present; otherwise they keep the RoleRef defaults.
		    if(xmlReader.LocalName == "roleRef" && xmlReader.NamespaceURI == "http://www.xbrl.org/2003/linkbase"){
			RoleRef roleRef = new RoleRef();
			
			if(xmlReader.GetAttribute("href","http://www.w3.org/1999/xlink") != null){			    
			    roleRef.Href = xmlReader.GetAttribute("href","http://www.w3.org/1999/xlink");
			}
			
			if(xmlReader.GetAttribute("roleURI") != null){			    
			    roleRef.RoleUri = xmlReader.GetAttribute("roleURI");
			}
			
			calculationLinkbase.Roles.Add(roleRef);
		    }else if(xmlReader.LocalName == "calculationLink" && xmlReader.NamespaceURI == "http://www.xbrl.org/2003/linkbase"){
			CalculationLink calculationLink = new CalculationLink();
			
			if(xmlReader.GetAttribute("role" , "http://www.w3.org/1999/xlink") != null){			    
			    calculationLink.Role = xmlReader.GetAttribute("role" , "http://www.w3.org/1999/xlink");
			}
			
			if(xmlReader.GetAttribute("title" , "http://www.w3.org/1999/xlink") != null){			    
			    calculationLink.Title = xmlReader.GetAttribute("title" , "http://www.w3.org/1999/xlink");
			}
			
			// A self-closing link has no arcs or locators. Continuing here also skips the Add
			// below, so such links never appear in CalculationLinks.
			if(xmlReader.IsEmptyElement){
			    continue;
			}
			
			List<Locator> locators = new List<Locator>();
			List<CalculationArc> calcuntionArcs = new List<CalculationArc>();
			
			// Consumes the reader up to this link's closing tag, so arcs and locators are
			// collected per link and labels are resolved only within that link.
			while(xmlReader.Read()){
			    if(xmlReader.LocalName == "calculationArc" && xmlReader.NamespaceURI == "http://www.xbrl.org/2003/linkbase"){
				CalculationArc calcArc = new CalculationArc();
				
				calcArc.ArcRole = xmlReader.GetAttribute("arcrole" , "http://www.w3.org/1999/xlink");
				calcArc.FromLabel = xmlReader.GetAttribute("from" , "http://www.w3.org/1999/xlink");
				calcArc.ToLabel = xmlReader.GetAttribute("to" , "http://www.w3.org/1999/xlink");
				// weight is parsed unconditionally with the invariant culture, so a missing weight
				// attribute throws and aborts the whole read. order and priority keep their
				// defaults when absent.
				calcArc.Weight = double.Parse(xmlReader.GetAttribute("weight") , CultureInfo.InvariantCulture);
				
				if(xmlReader.GetAttribute("order") != null){
				    calcArc.Order = double.Parse(xmlReader.GetAttribute("order") , CultureInfo.InvariantCulture);
				}
				
				if(xmlReader.GetAttribute("priority") != null){
				    calcArc.Priority = double.Parse(xmlReader.GetAttribute("priority") , CultureInfo.InvariantCulture);
				}
				
				if(xmlReader.GetAttribute("show" , "http://www.w3.org/1999/xlink") != null){
				    calcArc.Show = xmlReader.GetAttribute("show" , "http://www.w3.org/1999/xlink");
				}
				
				if(xmlReader.GetAttribute("title" , "http://www.w3.org/1999/xlink") != null){
				    calcArc.Title = xmlReader.GetAttribute("title" , "http://www.w3.org/1999/xlink");
				}
				
				if(xmlReader.GetAttribute("use") != null){
				    calcArc.Use = xmlReader.GetAttribute("use");
				}
				
				calcuntionArcs.Add(calcArc);
			    }else if(xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "loc" && xmlReader.NamespaceURI == "http://www.xbrl.org/2003/linkbase"){
				Locator locator = new Locator();
				string lonHref = xmlReader.GetAttribute("href" , "http://www.w3.org/1999/xlink");
				locator.Href =lonHref;
				
				// Only the part before '#' is recorded, and only once. For example, hrefs
				// "a.xsd#X" and "a.xsd#Y" add "a.xsd" a single time. An href without '#' is
				// recorded whole.
				string[] Href_split = lonHref.Split('#');
				string schemaFile = Href_split[0];
				if(!calculationLinkbase.referencedSchemaFiles.Contains(schemaFile))
				    calculationLinkbase.referencedSchemaFiles.Add(schemaFile);
				
				locator.Label = xmlReader.GetAttribute("label" , "http://www.w3.org/1999/xlink" );						
							
				locators.Add(locator);

			    }else if(xmlReader.LocalName == "calculationLink" && xmlReader.NamespaceURI == "http://www.xbrl.org/2003/linkbase"){
				break;
			    }
			}



			// Sets each arc's hrefs from the locator with the matching label. Because of the
			// else-if, one locator fills at most one side, and the scan stops once both sides are
			// found. An unmatched label leaves its href null.
			for(int i = 0 ; i < calcuntionArcs.Count; i++){
			    bool fromFound = false;
			    bool toFound = false;
			    foreach(Locator loc in locators){
				Locator tempLoc = loc;
				
				if(calcuntionArcs[i].FromLabel == tempLoc.Label){
				    calcuntionArcs[i].FromHref = tempLoc.Href;
				    fromFound = true;				
				}else if(calcuntionArcs[i].ToLabel == tempLoc.Label){
				    calcuntionArcs[i].ToHref = tempLoc.Href;
				    toFound = true;
				
				}
				if(fromFound && toFound){
				    break;
				}
			    }
			}

			List<CalculationArc> newCalcArc = new List<CalculationArc>();
			// Root arcs are those whose FromLabel is no arc's ToLabel. Each distinct root label
			// becomes one synthetic arc that names the root concept in its To fields. Example:
			// arcs A→B, A→C and B→D give the roots A→B and A→C. The first produces node A with
			// children B (holding D) and C. The second is skipped because A is already in
			// newCalcArc.
			List<CalculationArc> getArc = GetCalculationArcs(ref calcuntionArcs , "");
			foreach(CalculationArc arc in getArc){
			    CalculationArc newArc = new CalculationArc();
			    newArc.ToHref = arc.FromHref;
			    newArc.ArcRole = arc.ArcRole;
			    newArc.ToLabel = arc.FromLabel;
			    
			    bool newArcAdd = true;
			    foreach(CalculationArc recArc in newCalcArc){
				if(recArc.ToLabel == newArc.ToLabel){
				    newArcAdd = false;
				    break;
				}
			    }
			    
			    if(newArcAdd){
				GetCalculationTreeRecursive(ref newArc , ref calcuntionArcs);
				newCalcArc.Add(newArc);
			    }				
			}

			calculationLink.CalcArcs = newCalcArc;			
			calculationLinkbase.CalculationLinks.Add(calculationLink);
		    }
		}


		#endregion

            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
                xmlReader.Close();
                throw ex;
            }
            xmlReader.Close();
            return calculationLinkbase;
        }


        /// This function is used to build the CalculationArc tree.
        /// It gets the CalculationArcs whose From label is the To label of the given arc, builds their children recursively and adds them as children of the given arc.
        /// <paramref name="caArc"/>
        /// <paramref name="calArcs"/>
        private void GetCalculationTreeRecursive(ref CalculationArc caArc, ref List<CalculationArc> calArcs)
        {
            // Expands each child before appending it, which builds the tree depth first. Recursion
            // stops only at a label with no outgoing arcs, so arcs reachable from a root must not
            // form a cycle.
            List<CalculationArc> getArc = GetCalculationArcs(ref calArcs , caArc.ToLabel);

            for (int i = 0; i < getArc.Count; i++)
            {
                CalculationArc caler = getArc[i];
                GetCalculationTreeRecursive(ref caler, ref calArcs);

                caArc.Children.Add(getArc[i]);
            }


        }


        /// <summary>
        /// Returns new CalculationArc objects built by the copy constructor, so tree nodes are
        /// distinct objects from the flat list's entries. An empty fromLabel selects roots,
        /// rescanning all arcs for each candidate. Any other value selects arcs whose FromLabel
        /// equals it.
        /// </summary>
        private List<CalculationArc> GetCalculationArcs(ref List<CalculationArc> caArcs, string fromLabel)
        {
            List<CalculationArc> calArc = new List<CalculationArc>();

            foreach (CalculationArc caArc in caArcs)
            {
                if (fromLabel == "")
                {
                    bool root = true;

                    foreach (CalculationArc tmpArc in caArcs)
                    {
                        if (tmpArc.ToLabel == caArc.FromLabel)
                        {
                            root = false;
                            break;
                        }
                    }
                    if (root)
                    {
                        CalculationArc tmpCalArc = new CalculationArc(caArc);
                        calArc.Add(tmpCalArc);
                    }
                }
                else if(caArc.FromLabel == fromLabel)
                {
                    CalculationArc tmpCalArc = new CalculationArc(caArc);
                    calArc.Add(tmpCalArc);
                }
            }

            // Sibling order follows CalculationArc's default comparison rather than file order.
            calArc.Sort();

            return calArc;
        }


        /// <summary>This function is used to write calculation file
        /// </summary>
        /// <returns>string</returns>
        public static string WriteCalculationLinkbase(ref List<RoleType> roleTyps, List<CalculationLink> CaLinks, string extSchFilNam)
        {
            System.Text.StringBuilder caFil = new System.Text.StringBuilder();

            caFil.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            caFil.Append("<!--  Calculation Linkbase Generated by Sample Filer iXBRL Tool  -->");
            caFil.Append("<link:linkbase xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd\" ")
                .Append("xmlns:link=\"http://www.xbrl.org/2003/linkbase\" ")
                .Append("xmlns:xlink=\"http://www.w3.org/1999/xlink\" xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" xmlns:xbrldt=\"http://xbrl.org/2005/xbrldt\" >");
            
            // RoleRefs and link bodies are buffered separately so that every roleRef can be
            // written before the first calculationLink.
            List<RoleRef> prsRoleRefs = new List<RoleRef>();
            List<string> linkBaseStrings = new List<string>();

            foreach (CalculationLink caLnk in CaLinks)
            {
                RoleRef roleRef = new RoleRef();

                roleRef.RoleUri = caLnk.Role;
		string[] roleSplit = caLnk.Role.Split('/');
		// The href takes the role's last '/' segment. With extSchFilNam "ext.xsd" and a role
		// ending "/Income", Href becomes "ext.xsd#Income".
		roleRef.Href = extSchFilNam + "#" + roleSplit[roleSplit.Length - 1];

                prsRoleRefs.Add(roleRef);

                bool newRoleType = true; 
                // A RoleType with the same URI only gets link:calculationLink added to UsedOn, at
                // most once. Otherwise a new RoleType takes that last segment as Id and the link
                // title as Definition.
                foreach (RoleType role in roleTyps)
                {
                    RoleType rStp = role;

                    if (rStp.RoleUri == roleRef.RoleUri)
                    {
                        if (!rStp.UsedOn.Contains("link:calculationLink"))
                            rStp.UsedOn.Add("link:calculationLink");
                        newRoleType = false;
                        break;
                    }
                }

                if (newRoleType)
                {
                    RoleType roleType = new RoleType();
                    string[] rtr = caLnk.Role.Split('/');

                    roleType.Id = rtr[rtr.Length - 1];
                    roleType.RoleUri = roleRef.RoleUri;
                    roleType.Definition = caLnk.Title;

                    if (!roleType.UsedOn.Contains("link:calculationLink"))
                        roleType.UsedOn.Add("link:calculationLink");

                    roleTyps.Add(roleType);
                }

		StringBuilder linkBaseString = new System.Text.StringBuilder();

                linkBaseString.Append("<link:calculationLink xlink:type=\"extended\" xlink:role=\"" + caLnk.Role + "\">");
                linkBaseString.Append(Environment.NewLine);

                // Drops arcs that point to themselves by href or label. For each kept arc, it also
                // drops every later arc with the same From and To labels. The index is decremented
                // after RemoveAt so that the shifted slot is rechecked. Example: [A→B, A→A, A→B,
                // B→C] becomes [A→B, B→C].
                for (int i = 0; i < caLnk.CalcArcs.Count; i++)
                {
                    if (caLnk.CalcArcs[i].FromHref == caLnk.CalcArcs[i].ToHref || caLnk.CalcArcs[i].FromLabel == caLnk.CalcArcs[i].ToLabel )
                    {
						caLnk.CalcArcs.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        for (int j = i + 1; j < caLnk.CalcArcs.Count; j++)
                        {
                            if (caLnk.CalcArcs[i].FromLabel == caLnk.CalcArcs[j].FromLabel && caLnk.CalcArcs[i].ToLabel == caLnk.CalcArcs[j].ToLabel)
                            {
                                caLnk.CalcArcs.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }

                //Locator For Calculation Arc
                for (int i = 0; i < caLnk.CalcArcs.Count; i++)
                {
                    // Arcs whose target matched no locator are dropped, so every written arc has a
                    // target locator.
                    if (caLnk.CalcArcs[i].ToHref == null)
                    {
                        caLnk.CalcArcs.RemoveAt(i);
                        i--;
                    }
                }


                List<Locator> lstCal = CalculationClasses.CreateLocatorFromCalculationArc(caLnk.CalcArcs);
                linkBaseString.Append(Locator.GetString(lstCal));

                //Write CalculationArc
                linkBaseString.Append(CalculationArc.GetString(caLnk.CalcArcs));
                linkBaseString.Append("</link:calculationLink>");
                linkBaseString.Append(Environment.NewLine);

		linkBaseStrings.Add(linkBaseString.ToString());
            }
		
            // Output order is all roleRefs, then each buffered link in input order, then the
            // closing root tag.
            caFil.Append(RoleRef.GetString(prsRoleRefs));

	    foreach(string link in linkBaseStrings)
		caFil.Append(link);


	    caFil.Append("</link:linkbase>");

            return caFil.ToString();
        }

        
        /// <summary>
        /// Keeps one Locator per distinct label, in first-seen order, taking each arc's source
        /// before its target. A source with a null FromHref is skipped. When one label appears with
        /// different hrefs, the first href wins.
        /// </summary>
        private static List<Locator> CreateLocatorFromCalculationArc(List<CalculationArc> list)
        {
            List<Locator> lstLoc = new List<Locator>();
            for (int i = 0; i < list.Count; i++)
            {
                CalculationArc arc = list[i];

                if (arc.FromHref != null)
                {
                    Locator loc1 = new Locator
                    {
                        Href = arc.FromHref,
                        Label = arc.FromLabel
					};
                    bool newLoc = true;
                    foreach (Locator tmpLoc in lstLoc)
                    {
                        Locator tmpLoc1 = tmpLoc;
                        if (tmpLoc1.Label == loc1.Label)
                        {
                            newLoc = false;
                            break;
                        }
                    }
                    if (newLoc)
                        lstLoc.Add(loc1);
                }

                Locator loc = new Locator
                {
                    Href = arc.ToHref,
                    Label = arc.ToLabel
				};
                bool newLoc1 = true;
                foreach (Locator tmpLoc in lstLoc)
                {
                    Locator tmpLoc1 = tmpLoc;
                    if (tmpLoc1.Label == loc.Label)
                    {
                        newLoc1 = false;
                        break;
                    }
                }
                if (newLoc1)
                    lstLoc.Add(loc);
            }
            return lstLoc;
        }
    }
}
