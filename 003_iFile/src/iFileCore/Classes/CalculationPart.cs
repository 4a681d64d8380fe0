/*
 * Matches each calculation arc of one row to the row above it that carries the arc's target
 * reference, producing weighted parts from which a total can be built. GetCalculationPart reads
 * the reference and label-role lists by position, so index i in elHrefs must line up with index i
 * in lblRols.
 */
using System.Collections.Generic;
using TaxonomyLoader;
using System;

namespace iFile.iFileCore.Classes {
    public class CalculationPart {
        public string ElHref;
        public string LabelRole;
        public double Multiplier;
        public int Index;

        /// <summary>
        /// Returns at most one part per arc, and drops any arc with no qualifying earlier row, so
        /// an empty result means nothing matched.
        /// </summary>
        public static List<CalculationPart> GetCalculationPart(List<CalculationArc> calArcs, List<string> elHrefs, List<string> lblRols, int currElIndx) {
            var calculationPart = new List<CalculationPart>();
            string currentLblRole = null;
            // An out-of-range currElIndx leaves the role null, so neither period flag is set and
            // only non-period rows can match.
            try {
                currentLblRole = lblRols[currElIndx];
            } catch { }
            var isPeriodStart = false; var isPeriodEnd = false;
            if (currentLblRole != null && currentLblRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord)) {
                isPeriodStart = true;
            }
            if (currentLblRole != null && currentLblRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)) {
                isPeriodEnd = true;
            }
            foreach (var ca in calArcs) {
                var isFound = false;
                var foundIndx = 0;
                var foundMinusIndx = 0; var foundEl = String.Empty; var foundLblRole = String.Empty;
                for (var i = 0; i < elHrefs.Count; i++) {
                    // Only rows above the current one qualify, so the distance computed below is
                    // always at least one.
                    if (i >= currElIndx) continue;
                    // Period start and end rows are skipped unless the current row is itself a
                    // period row.
                    if (lblRols[i].ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) ||
                        lblRols[i].ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)) {
                        if (!isPeriodStart && !isPeriodEnd) continue;
                    }
                    if (elHrefs[i] == ca.ToHref) {
                        var isValid = true;
                        if (isPeriodStart) {
                            isValid = false;
                            if (lblRols[i].ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord)) isValid = true;
                        }
                        // If the current role holds both words, this check runs last, so only
                        // period-end rows are kept.
                        if (isPeriodEnd) {
                            isValid = false;
                            if (lblRols[i].ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)) isValid = true;
                        }
                        if (!isValid) continue;
                        isFound = true;
                        var minusIx = Math.Abs(i - currElIndx);
                        var isNearer = false;
                        // Zero marks that nothing has matched yet, since a real distance is never
                        // zero; for currElIndx 5 with matches at rows 1 and 3, distances 4 then 2
                        // leave row 3 chosen.
                        if (foundMinusIndx == 0) {
                            isNearer = true;
                        }
                        else {
                            if (minusIx < foundMinusIndx) {
                                isNearer = true;
                            }
                        }
                        if (isNearer) {
                            foundMinusIndx = minusIx;
                            foundLblRole = lblRols[i];
                            foundEl = ca.ToHref;
                            foundIndx = i;
                        }
                    }
                }
                if (isFound) {
                    var clcPrt = new CalculationPart { ElHref = foundEl, LabelRole = foundLblRole, Multiplier = ca.Weight, Index = foundIndx };
                    calculationPart.Add(clcPrt);
                }
            }
            return calculationPart;
        }
    }
}
