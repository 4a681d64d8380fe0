using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaxonomyLoader;
using iFile.Classes;
using Tv = TaxonomyLoader;

namespace iFile.Package.Validation
{
    class ValidateTaxPresCalc
    {
        private TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// Checks every presentation extended link against its calculation links in both
        /// directions. Every calculation arc must have its target in the presentation, and every
        /// concrete monetary item in the presentation must be the target of some calculation arc.
        /// </summary>
        public void CheckPresentationCalculationInTaxonomy()
        {
            string ErrString = "";
            // get presenattion extended links
            List<TaxonomyManaging.ExtendedLink> presenLinks = txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");
            
            foreach(TaxonomyManaging.ExtendedLink link in presenLinks) {
                // get calculation links
                List<string> calcLinks = txm.GetCalculationLinksForExtendedLink(link.RoleUri);
                List<Tv.PresentationArc> prsLinks = txm.GetFlatPresentationArcs(link.RoleUri,false,true);
                // A flag per presentation arc, set when any calculation arc of this link points at
                // the same href. Arcs left false are checked in the loop below.
                bool[] prsArcMatches = new bool[prsLinks.Count];
                
                foreach (string calc in calcLinks) {
                    List<Tv.CalculationArc> calcArcs = txm.GetFlatCalculationArcs(calc,true);
                    foreach(Tv.CalculationArc calcArc in calcArcs){
                       
                        // see if there is atleast one pres link for it
                        bool found = false;
                        for(int i=0; i<prsLinks.Count; i++){
                            // Only the target href is compared, not the parent. A calculation arc
                            // therefore counts as found even if the presentation places the
                            // element under a different parent, and it marks every
                            // presentation arc with that href.
                            if (calcArc.ToHref == prsLinks[i].ToHref) {
                                found = true;
                                prsArcMatches[i] = true;
                                continue;
                            }                            
                        }
                        if (!found) {
                            ErrString += "ERR> Calculation Arc FrHREF: " + calcArc.FromHref
                                + " ToHREF: " + calcArc.ToHref + " not found in Presentation"
                                + Environment.NewLine + Environment.NewLine;
                        }
                    }
                        
                    
                }

                // report concrete monetary items of the presentation that have no calculation arc
                for (int i = 0; i < prsArcMatches.Length; i++) {
                    if (!prsArcMatches[i]) {
                        Tv.PresentationArc prsArc = prsLinks[i];
                        Tv.XsdElement xsdElm = txm.GetElementDetailByHref(prsArc.ToHref);
                        if (xsdElm.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item"
                            && !xsdElm.IsAbstract
                            && xsdElm.Type == "http://www.xbrl.org/2003/instance:monetaryItemType") {
                            ErrString += "ERR> Presenation Arc FrHREF: " + prsArc.FromHref
                                + " ToHREF: " + prsArc.ToHref + " not found in Calculation"
                                + Environment.NewLine + Environment.NewLine;
                        }
                    }
                }
            }
            ErrorWindow eW = new ErrorWindow(ErrString);
            eW.Show();

        }
    }
}
